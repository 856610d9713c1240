/*
 * Holds one upgrade's image, English and French name and effect text, and per-unit shop price.
 */
using UnityEngine;

public class Upgrade : MonoBehaviour {
    public  Sprite upgradeImage;
    public  string upgradeNameEn;
    public  string upgradeNameFr;
    public  string upgradeEffectEn;
    public  string upgradeEffectFr;
    public  int upgradePrice;
}
