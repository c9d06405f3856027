using UnityEngine;

public class TrouserSelect : MonoBehaviour {

    public TextMesh Name;

    public TextMesh Center;

    public PlayBuyButton PlayBuy;
	
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Character")
        {
            // The selectable model must be the first child of the trigger collider's object.
            Transform characterModel = other.transform.GetChild(0);
            CharacterModel character = characterModel.GetComponent<CharacterModel>();

            // place model in center
            characterModel.parent = transform;

            // Make center say +
            Center.text = "+";

            // Show model name
            Name.text = character.Name;

            // Change play buy button
            PlayBuy.SetTrousersState(character);

            // SendMessage needs a receiver on the model, or Unity logs an error.
            characterModel.SendMessage("CharacterSelected");

            TurnOffTransparency();
        }

        if (other.tag == "InAppPurchase")
        {
            Transform iapModel = other.transform.GetChild(0);
            InAppPurchaseInfo iapInfo = iapModel.GetComponent<InAppPurchaseInfo>();

            // place model in center
            iapModel.parent = transform;

            // Make center say inapp purchase
            Name.text = string.Empty;
            // The name is cleared so only the IAP label shows in the centre.
            Center.text = "In-App Purchase:\n" + iapInfo.Name;

            // Change play buy button
            PlayBuy.SetIAPState(iapInfo);

            iapModel.SendMessage("CharacterSelected");
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Character")
        {
            // Get character model and remove it from the trigger sphere
            Transform characterModel = transform.GetChild(0);
            characterModel.parent = other.transform;

            characterModel.SendMessage("CharacterDeselected");
        }

        if (other.tag == "InAppPurchase")
        {
            // Get character model and remove it from the trigger sphere
            Transform iapModel = transform.GetChild(0);
            iapModel.parent = other.transform;

            iapModel.SendMessage("CharacterDeselected");
        }
    }

    public void TurnOffTransparency()
    {
        MeshRenderer[] meshes = GetComponentsInChildren<MeshRenderer>();
        for (int i = 0; i < meshes.Length; i++)
        {
            Color color = meshes[i].material.color;
            color.a = 1;
            meshes[i].material.color = color;
        }
    }
}
