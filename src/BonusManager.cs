/*
 * Counts live pickups as a single instance. Start resets nbBonus to 0, and addBonus and rmvBonus
 * change it by one each; the count is not clamped or compared with nbBonusMax here.
 */
using UnityEngine;

public class BonusManager : MonoBehaviour
{
    /// /////////////////SINGLETON/////////////////////////////////
    private static BonusManager _instance;
   

    public static BonusManager Instance
    {

        get
        {
            return _instance;
        }
    }
    //////////////////////////////////////////////////////////////

    public int nbBonusMax;
    public int nbBonus;

    /// <summary>
    /// Only the first instance survives; later ones destroy their GameObject, so counting happens
    /// in one place.
    /// </summary>
    void Awake()
    {
        //////////SINGLETON///////////////
        if (_instance == null)
            _instance = this;
        else
        {
            Destroy(transform.gameObject);
            return;
        }
        //////////////////////////////////
    }

    // Start is called before the first frame update
    void Start()
    {
        nbBonus = 0;
    }

    public void addBonus()
    {
        nbBonus += 1;
    }

    public void rmvBonus()
    {
        nbBonus -= 1;
    }

    
}
