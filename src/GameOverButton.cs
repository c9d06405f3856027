/*
 * Squashes this object briefly on each ButtonPress: x and y shrink below the scale saved in Start,
 * then return to it.
 */
using UnityEngine;
using System.Collections;

public class GameOverButton : MonoBehaviour {

    private Vector3 defaultScale;

    // Use this for initialization
    void Start () {
        defaultScale = transform.localScale;
	}
	
	public void ButtonPress () {
        Vector3 scale = defaultScale;
        transform.localScale = scale;

        StartCoroutine(ButtonPressRoutine());
	}

    IEnumerator ButtonPressRoutine()
    {
        float timer = 0f;
        Vector3 scale = transform.localScale;

        // The timer gains 16 radians per second, so the sine arc from 0 to pi lasts about 0.2
        // seconds and shrinks the scale by up to 0.2.
        while (timer < Mathf.PI)
        {
            yield return null;
            timer += Time.deltaTime * 16f;
            scale.x = defaultScale.x - (Mathf.Sin(timer) * 0.2f);
            scale.y = defaultScale.y - (Mathf.Sin(timer) * 0.2f);

            transform.localScale = scale;
        }

        scale.x = defaultScale.x;
        scale.y = defaultScale.y;

        transform.localScale = scale;
    }
}
