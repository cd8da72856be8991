/*
 * Holds the player's gadget and key stock, the prefabs Player spawns, and the HUD texts that show
 * each count. When a count rises, its setter plays the ImgGafgetCount effect found above the text;
 * every setter then rewrites the text. Player and other scripts spend items through the Get
 * methods, which take one item only if any are left and report whether they did. Start writes the
 * starting counts, so the HUD is correct before any change.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerRelated : MonoBehaviour
{
    [Header ("Prefabs")]
    public GameObject noiseMakerPrefab;
    /// <summary>
    /// The hand bone is where Player spawns thrown noise makers and freeze gas.
    /// </summary>
    public GameObject player_rightHandBone;
    public GameObject minePrefab;
    public GameObject freezeGasPrefab;

    /// <summary>
    /// The two teleporter prefabs are placed as a pair: teleport1 first, then teleport2.
    /// </summary>
    public GameObject teleport1;
    public GameObject teleport2;

    [Header("UI")]
    public Text txtButtonMine;

    public Text txtButtonNoiseMaker;
    public Text txtButtonFreezeGas;
    public Text txtHealth;
    public Text txtGhost;
    public Text txtTeleports;
    public Text txtDiamonds;
    public Text txtKeysRed;
    public Text txtKeysBlue;
    public Text txtKeysGreen;


    /// <summary>
    /// These fields are private and unserialized, so all counts start at zero until other code sets
    /// the public properties.
    /// </summary>
    int mineCount;
    int noiseMakerCount;
    int freezeGasCount;
    int ghostCount;
    int teleportPointCount;

    int keyRedCount;
    int keyGreenCount;
    int keyBlueCount;



    public int MineCount
    {
        get { return mineCount; }
        set
        {
            // Only an increase plays the pickup effect; spending an item just updates the text.
            if (value > mineCount)
            {
                txtButtonMine.gameObject.GetComponentInParent<ImgGafgetCount>().Play();
            }
            mineCount = value;
            // Setting a count always refreshes its text, even when the value is unchanged.
            UpdatetxtButtonMine();
        }
    }  // mines count

   public int NoiseMakerCount
    {
        get { return noiseMakerCount; }
        set
        {

            if (value > noiseMakerCount) {txtButtonNoiseMaker.gameObject.GetComponentInParent<ImgGafgetCount>().Play();}
            noiseMakerCount = value;
            UpdatetxtButtonNoiseMaker();
        }
    } // noise makers

   public int FreezeGasCount
    {
        get { return freezeGasCount; }
        set {
            if (value > freezeGasCount) {
                txtButtonFreezeGas.gameObject.GetComponentInParent<ImgGafgetCount>().Play();
            }
            freezeGasCount = value;
            UpdatetxtButtonFreezeGas();
        }
    }




    void UpdatetxtButtonFreezeGas()
    {
        // Each text update skips a text left unassigned in the Inspector.
        if (txtButtonFreezeGas != null)
        {
            txtButtonFreezeGas.text = FreezeGasCount.ToString();
        }
    }

    public int GhostCount
    {
        get { return ghostCount; }
        set
        {
            if (value > ghostCount)
            {
                txtGhost.gameObject.GetComponentInParent<ImgGafgetCount>().Play();
            }
            ghostCount = value;
            UpdatetxtButtonGhost();
        }
    }

   public int TeleportPointCount
    {
        get { return teleportPointCount; }
        set
        {
            if (value > teleportPointCount)
            {
                txtTeleports.gameObject.GetComponentInParent<ImgGafgetCount>().Play();
            }
            teleportPointCount = value;
            UpdatetxtButtonTeleports();

        }
    }
    void UpdatetxtButtonTeleports()
    {
        if (txtTeleports != null)
        {
            txtTeleports.text = TeleportPointCount.ToString();
        }

    }
    void UpdatetxtButtonGhost()
    {
        if (txtGhost != null)
        {
            txtGhost.text = GhostCount.ToString();
        }
    }

   

    void UpdatetxtButtonNoiseMaker()
    {
        if (txtButtonNoiseMaker != null)
        {
            txtButtonNoiseMaker.text = NoiseMakerCount.ToString();
        }
    }

    // Use this for initialization
    void Start()
    {
        // Pushes the starting counts into every assigned HUD text.
        UpdatetxtButtonMine();
        UpdatetxtButtonNoiseMaker();
        UpdatetxtButtonGhost();
        UpdatetxtButtonFreezeGas();
        UpdatetxtButtonTeleports();
        UpdateKeysRedText();

        UpdateKeysBlueText();

        UpdateKeysGreenText();
    }

    

    void UpdatetxtButtonMine()
    {
        if (txtButtonMine != null)
        {
            txtButtonMine.text = MineCount.ToString();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    private void UpdateKeysGreenText()
    {
        if (txtKeysGreen != null)
        {
            txtKeysGreen.text = KeyGreenCount.ToString();
        }
    }

    private void UpdateKeysBlueText()
    {
        if (txtKeysBlue != null)
        {
            txtKeysBlue.text = KeyBlueCount.ToString();
        }
    }

    private void UpdateKeysRedText()
    {
        if (txtKeysRed != null)
        {
            txtKeysRed.text = KeyRedCount.ToString();
        }
    }
    public bool GetMine()
    {
        // Take-one pattern shared by all the Get methods: 2 mines become 1 and true is returned;
        // at 0 the count stays 0 and false is returned.
        if (MineCount > 0) { MineCount--; return true; }
        return false;
    }

    public bool GetNoiseMaker()
    {
        if (NoiseMakerCount > 0) {
            NoiseMakerCount--;
            return true;
        }
        return false;
    }
    public bool GetFreezeGas()
    {
        if (FreezeGasCount > 0)
        {
            FreezeGasCount--;
            return true;
        }
        return false;
    }

    public bool GetGhost()
    {
        if (GhostCount > 0)
        {
            GhostCount--;
            return true;
        }
        return false;
    }

    internal bool GetTeleportPoint()
    {
        if (TeleportPointCount > 0)
        {
            TeleportPointCount--;
            return true;
        }
        return false;
    }

    public int KeyRedCount
    {
        get { return keyRedCount; }
        // Key counts have private setters, so outside code changes them only through AddKey and
        // GetKey.
        private set
        {
            if (value > keyRedCount)
            {
                txtKeysRed.gameObject.GetComponentInParent<ImgGafgetCount>().Play();
            }

            keyRedCount = value;
            UpdateKeysRedText();
        }
    }
    public int KeyGreenCount
    {
        get { return keyGreenCount; }
        private set
        {
            if (value > keyGreenCount)
            {
                txtKeysGreen.gameObject.GetComponentInParent<ImgGafgetCount>().Play();
            }
            keyGreenCount = value;
            UpdateKeysGreenText();
        }
    }
    public int KeyBlueCount
    {
        get { return keyBlueCount; }
        private set
        {
            if (value > keyBlueCount)
            {
                txtKeysBlue.gameObject.GetComponentInParent<ImgGafgetCount>().Play();
            }

            keyBlueCount = value;
            UpdateKeysBlueText();
        }
    }

    internal void AddKey(KeyType type)
    {
        switch (type)
        {
            case KeyType.red:
                // Each pickup adds one key of its colour; an unknown colour is ignored.
                KeyRedCount++;
                break;
            case KeyType.green:
                KeyGreenCount++;
                break;
            case KeyType.blue:
                KeyBlueCount++;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Checks for a key without spending it, unlike GetKey.
    /// </summary>
    internal bool HasKey(KeyType type)
    {
        switch (type)
        {
            case KeyType.red:
                return KeyRedCount > 0;
            case KeyType.green:
                return KeyGreenCount > 0 ;
            case KeyType.blue:
                return KeyBlueCount > 0 ;
            default:
                return false;
        }
    }

    internal bool GetKey(KeyType type)
    {
        switch (type)
        {
            case KeyType.red:
                // A key is spent only when one is held; otherwise the switch breaks out and false
                // is returned.
                if (KeyRedCount > 0) { KeyRedCount--; return true; }
                break;
            case KeyType.green:
                if (KeyGreenCount > 0) { KeyGreenCount--; return true; }
                break;
            case KeyType.blue:
                if (KeyBlueCount > 0) { KeyBlueCount--; return true; }
                break;
            default:
                return false;
        }
        return false;
    }
}
