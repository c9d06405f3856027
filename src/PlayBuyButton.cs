/*
 * Drives a two-faced play/buy button on the selection screen. SetCharacterState, SetTrousersState
 * and SetIAPState update the price and a three-way state (Play, Buy, BuyIAP), and a change between
 * Play and a buying state starts a 180 degree spin that FixedUpdate advances. A click acts on the
 * state: Play saves both choices and raises OnPlayGame, Buy spends coins and unlocks both items,
 * and BuyIAP starts a coin purchase. Ownership is read from PlayerPrefs integer keys named after
 * each item.
 */
using UnityEngine;

public class PlayBuyButton : MonoBehaviour
{

    public delegate void PlayGame();
    /// <summary>
    /// Raised only on the first click in Play state, after the choice is saved; isExiting blocks
    /// repeats. LoadGameplayScene listens to it.
    /// </summary>
    public static event PlayGame OnPlayGame;

    public delegate void BuyCharacter();
    /// <summary>
    /// Raised after a coin purchase succeeds and both items are unlocked.
    /// </summary>
    public static event BuyCharacter OnBuyCharacter;

    private enum RotationState
    {
        None,
        Clockwise,
        CounterClockwise
    }

    private enum PlayBuyState
    {
        Play,
        Buy,
        BuyIAP
    }

    // amount of degrees per second that the button rotates
    private const float rotationSpeed = 1440;

    public TextMesh Price;

    public AudioClip BuyAudioClip;

    public AudioClip NotEnoughFundsAudioClip;

    public GameObject Coin, CurrencyText;

    public Characters AllCharacters;

    public CharacterSelect CurrentCharacter;

    /// <summary>
    /// Kept apart from transform.eulerAngles so the value can pass 360 or go negative as the target
    /// moves in 180 degree steps.
    /// </summary>
    private Vector3 rotation;

    private float targetYRotation;

    private CharacterModel selectedCharacter;

    private CharacterModel selectedTrousers;

    private InAppPurchaseInfo currentIAPInfo;

    /// <summary>
    /// Sum of both prices, or a single price while only one item has been selected.
    /// </summary>
    private int currentPrice;

    private bool isExiting;

    /// <summary>
    /// The coin and currency text swap which one sits at z 0 and which sits at its z recorded in
    /// Start; see the two visibility methods.
    /// </summary>
    private float coinZPosition;

    private float currencyZPosition;

    private PlayBuyState playBuyState;
    private RotationState rotationState;

    void Start()
    {
        isExiting = false;
        playBuyState = PlayBuyState.Play;
        rotationState = RotationState.None;
        rotation = transform.eulerAngles;
        rotation.y = 0;
        targetYRotation = 0f;

        coinZPosition = Coin.transform.localPosition.z;
        currencyZPosition = CurrencyText.transform.localPosition.z;

        AdvertisementInterstitial.Singleton.CacheTextImageAd();
    }

    void OnMouseUpAsButton()
    {
        if (playBuyState == PlayBuyState.Play)
        {
            if (isExiting == false)
            {
                isExiting = true;
                PlayerPrefs.SetString("CurrentCharacter", selectedCharacter.Name);
                PlayerPrefs.SetString("CurrentTrousers", selectedTrousers.Name);
                if (OnPlayGame != null)
                {
                    OnPlayGame();
                }
            }
        }
        else if (playBuyState == PlayBuyState.Buy)
        {
            // Purchase charges the combined price. The PlayerPrefs flags set on success are what
            // DetermineRotation reads later.
            bool isPurchased = Coins.Instance.Purchase(currentPrice);

            if (isPurchased)
            {
                AudioManager.Instance.PlayAudioClip(BuyAudioClip, 1f, 0.6f);
                PlayerPrefs.SetInt(selectedCharacter.Name, 1);
                PlayerPrefs.SetInt(selectedTrousers.Name, 1);
                selectedCharacter.UnlockCharacter();
                selectedTrousers.UnlockCharacter();

                playBuyState = PlayBuyState.Play;
                RotateClockwise();

                if (OnBuyCharacter != null)
                {
                    OnBuyCharacter();
                }
            }
            else
            {
                AudioManager.Instance.PlayAudioClip(NotEnoughFundsAudioClip, 1f, 0.6f);
            }
        }
        else if (playBuyState == PlayBuyState.BuyIAP && currentIAPInfo.ItemID == "200_coins")
        {
            InAppPurchasing.Instance.Buy200Coins();
        }
    }

    /// <summary>
    /// At 1440 degrees per second a 180 degree turn takes 0.125 seconds, about six steps at Unity's
    /// default 0.02 second physics step.
    /// </summary>
    void FixedUpdate()
    {
        switch (rotationState)
        {
            case RotationState.None:
                break;
            case RotationState.Clockwise:
                RotationClockwise();
                break;
            case RotationState.CounterClockwise:
                RotationCounterClockwise();
                break;
            default:
                break;
        }
    }

    public void SetCharacterState(CharacterModel selectedChar)
    {
        SetCoinVisiblePosition();

        selectedCharacter = selectedChar;

        if (selectedTrousers != null)
        {
            currentPrice = selectedCharacter.Price + selectedTrousers.Price;
        }
        else
        {
            currentPrice = selectedCharacter.Price;
        }

        // Zero-padded to three digits, e.g. 50 shows as "050".
        Price.text = currentPrice.ToString("000");

        DetermineRotation();
    }

    public void SetTrousersState(CharacterModel selectedTrou)
    {
        // Landing on trousers after an IAP item re-enables the character selectors that
        // SetIAPState disabled.
        if (playBuyState == PlayBuyState.BuyIAP)
        {
            AllCharacters.EnableForIAP();
            CurrentCharacter.EnableForIAP();
        }
        SetCoinVisiblePosition();

        selectedTrousers = selectedTrou;

        if (selectedCharacter != null)
        {
            currentPrice = selectedCharacter.Price + selectedTrousers.Price;
        }
        else
        {
            currentPrice = selectedTrousers.Price;
        }

        Price.text = currentPrice.ToString("000");

        DetermineRotation();
    }

    /// <summary>
    /// Play needs both items selected, each with a PlayerPrefs flag of 1; a missing item or key
    /// (GetInt gives 0) means Buy. A spin happens only when the face changes: Play to Buy turns
    /// counter-clockwise, Buy or BuyIAP to Play turns clockwise, and BuyIAP to Buy does not spin.
    /// </summary>
    void DetermineRotation()
    {
        int characterPurchased = selectedCharacter != null ? PlayerPrefs.GetInt(selectedCharacter.Name) : 0;
        int trouserPurchased = selectedTrousers != null ? PlayerPrefs.GetInt(selectedTrousers.Name) : 0;
        if (characterPurchased == 1 && trouserPurchased == 1)
        {
            if (playBuyState == PlayBuyState.Buy || playBuyState == PlayBuyState.BuyIAP)
            {
                playBuyState = PlayBuyState.Play;
                RotateClockwise();
            }
        }
        else
        {
            if (playBuyState == PlayBuyState.Play)
            {
                RotateCounterClockwise();
            }
            playBuyState = PlayBuyState.Buy;
        }

    }

    void SetCoinVisiblePosition()
    {
        Vector3 coinPos = Coin.transform.localPosition;
        coinPos.z = coinZPosition;
        Coin.transform.localPosition = coinPos;

        Vector3 textPos = CurrencyText.transform.localPosition;
        textPos.z = 0;
        CurrencyText.transform.localPosition = textPos;
    }

    void SetCurrencyVisiblePositions()
    {
        Vector3 coinPos = Coin.transform.localPosition;
        coinPos.z = 0;
        Coin.transform.localPosition = coinPos;

        Vector3 textPos = CurrencyText.transform.localPosition;
        textPos.z = currencyZPosition;
        CurrencyText.transform.localPosition = textPos;
    }

    /// <summary>
    /// Entered when an IAP item is selected. Spins only when coming from Play, shows a dollar price
    /// only for 200_coins (1.99 becomes "$1.99"), and disables character selection until trousers
    /// are selected again.
    /// </summary>
    public void SetIAPState(InAppPurchaseInfo iapInfo)
    {
        if (playBuyState == PlayBuyState.Play)
        {
            RotateCounterClockwise();
        }
        playBuyState = PlayBuyState.BuyIAP;

        SetCurrencyVisiblePositions();

        currentIAPInfo = iapInfo;

        float cost = iapInfo.Cost;
        if (iapInfo.ItemID == "200_coins")
        {
            Price.text = "$" + cost.ToString("0.00");
        }

        AllCharacters.DisalbeForIAP();
        CurrentCharacter.DisableForIAP();
    }

    /// <summary>
    /// Targets accumulate, so two calls in the same direction before a spin ends add up to 360
    /// degrees.
    /// </summary>
    void RotateClockwise()
    {
        rotationState = RotationState.Clockwise;
        targetYRotation += 180f;
    }

    void RotateCounterClockwise()
    {
        rotationState = RotationState.CounterClockwise;
        targetYRotation -= 180f;
    }

    void RotationClockwise()
    {
        if (rotation.y < targetYRotation)
        {
            rotation.y += rotationSpeed * Time.fixedDeltaTime;
        }

        // Snaps the overshoot and ends the spin: at 28.8 degrees per 0.02 second step, y goes from
        // 172.8 to 201.6 and is set back to 180.
        if (rotation.y >= targetYRotation)
        {
            rotation.y = targetYRotation;
            rotationState = RotationState.None;
        }

        transform.eulerAngles = rotation;
    }

    void RotationCounterClockwise()
    {
        if (rotation.y > targetYRotation)
        {
            rotation.y -= rotationSpeed * Time.fixedDeltaTime;
        }

        if (rotation.y < targetYRotation)
        {
            rotation.y = targetYRotation;
            rotationState = RotationState.None;
        }

        transform.eulerAngles = rotation;
    }
}
