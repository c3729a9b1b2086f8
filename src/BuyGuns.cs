/*
 * Drives one shop button, and the GameObject's name chooses what it sells: Start sets the price,
 * the display name, the ownership bit and whether the item is a gun, and OnClick spends the saved
 * money. Guns are stored as bits in the saved gunType mask, so an owned gun's buy button gives way
 * to bullet-buying controls, and the ammo button for a gun not yet owned hides itself. Other
 * purchases add a fixed count to a per-item saved key and refresh a label. The coin total and the
 * result text appear through LabelCoin and the Notice.
 */
using UnityEngine;

public class BuyGuns : MonoBehaviour 
{
    /// <summary>
    /// These defaults apply to a button whose name matches no branch below: price 2000, treated as
    /// a gun, with bit value 0.
    /// </summary>
    int price = 2000;   
    bool isGun = true;
    bool hasTheGun = false;
    int gunType;
    /// <summary>
    /// Bit value this purchase ORs into gunType; it stays 0 for ammo and for the bomb.
    /// </summary>
    int gun;
    public Notice notice;
    string gunName;
    public UILabel bombLabel;
    public UILabel bulletLeft;
    public GameObject buyBullet;
    public GameObject bulletLefts;
    public GameObject equipped;
    void Start()
    {
        // gunType is a bitmask of owned guns, with 2 for MP7A1, 4 for AW50, 8 for AS50, 16 for
        // Bazooka and 32 for M134; the lowest bit is not tested here.
        gunType = PlayerPrefs.GetInt("gunType", 0);

        if (gameObject.name == "BBuyBomb")
        {
            price = 500;
            gun = 1;
            gunName = "two Bomb";
            isGun = false;
            hasTheGun = false;
        }
        else if(gameObject.name== "BBuyMP7A1")
        {
            price = 6000;
            gun = 2;
            gunName = "MP7A1";
            
            // The >> operator binds tighter than &, so this tests bit 1. For gunType 10 (binary
            // 1010), 10>>1 is 5 and 5&1 is 1, so MP7A1 counts as owned.
            if((gunType>>1&1)==1)
            {
                hasTheGun = true;
            }
        }
        else if (gameObject.name == "BBuyAW50")
        {
            price = 10000;
            gun = 4;
            gunName = "AW50";
            
            if ((gunType>>2 & 1) == 1)
            {
                hasTheGun = true;
            }
        }
        else if (gameObject.name == "BBuyAS50")
        {
            price = 20000;
            gun = 8;
            gunName = "AS50";
            
            if ((gunType>>3 & 1) == 1)
            {
                hasTheGun = true;
            }
        }
        else if (gameObject.name == "BBuyBazooka")
        {
            price = 20000;
            gun = 16;
            gunName = "Bazooka";
            
            if (  (gunType>>4 & 1) == 1)
            {
                hasTheGun = true;
            }
        }
        else if (gameObject.name == "BBuyM134")
        {
            price = 20000;
            gun = 32;
            gunName = "M134";
            
            if ((gunType>>5 & 1) == 1)
            {
                hasTheGun = true;
            }
        }
        else if(gameObject.name=="BBuyAS50Bullet")
        {
            // Ammo for a gun that is not owned is hidden, but the rest of this branch still runs,
            // so the fields are set all the same.
            if ((gunType>>3 & 1) != 1)
            {
                this.gameObject.SetActive(false);
                
            }
            price = 1500;
            gunName = "AS50 Bullet";
            hasTheGun = false;
            gun = 0;
            
            isGun = false;
        }
        else if (gameObject.name == "BBuyAW50Bullet")
        {
            if ((gunType>>2 & 1) != 1)
            {
                this.gameObject.SetActive(false);
                
            }
            price = 1200;
            gunName = "AW50 Bullet";
            hasTheGun = false;
            gun = 0;
            
            isGun = false;
        }
        else if (gameObject.name == "BBuyMP7A1Bullet")
        {
            if ((gunType>>1 & 1) != 1)
            {
                this.gameObject.SetActive(false);
                
            }
            price = 1500;
            gunName = "MP7A1 Bullet";
            hasTheGun = false;
            gun = 0;
            
            isGun = false;
        }
        else if (gameObject.name == "BBuyM134Bullet")
        {
            if ((gunType>>5 & 1) != 1)
            {
                this.gameObject.SetActive(false);
                
            }
            price = 1500;
            gunName = "M134 Bullet";
            hasTheGun = false;
            gun = 0;
            
            isGun = false;
        }
        else if (gameObject.name == "BBuyBazookaBullet")
        {
            if ((gunType>>4 & 1) != 1)
            {
                this.gameObject.SetActive(false);
                
            }
            price = 3000;
            gunName = "Bazooka Bullet";
            hasTheGun = false;
            gun = 0;
            
            isGun = false;
        }
        else if (gameObject.name == "BBuyAWPBullet")
        {
            
            // AWP and M4A1 ammo have no ownership check, so their buttons stay visible.
            price = 1000;
            gunName = "AWP Bullet";
            hasTheGun = false;
            gun = 0;
            
            isGun = false;
        }
        else if (gameObject.name == "BBuyM4A1Bullet")
        {
            
            price = 1000;
            gunName = "M4A1 Bullet";
            hasTheGun = false;
            gun = 0;
            
            isGun = false;
        }

        // For a gun already owned, this buy button is hidden and the bullet-buy button and the
        // sibling named BulletLeft are shown in its place.
        if (hasTheGun)
        {
            this.gameObject.SetActive(false);
            buyBullet.gameObject.SetActive(true);
            this.gameObject.transform.parent.FindChild("BulletLeft").gameObject.SetActive(true); 
        }
    }
    void OnClick()
    {
        
        if (hasTheGun)
        {
            notice.Show("You already have the gun!");
            return;
        }
        // The check reads the saved balance on every click. With 7000 coins, buying the MP7A1 at
        // 6000 leaves 1000; with 5999 coins the player gets the not-enough message and nothing
        // changes.
        if (PlayerPrefs.GetInt("money", 0) >= price)
        {
            PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money", 0) - price);
            GameObject.Find("LabelCoin").GetComponent<UILabel>().text = PlayerPrefs.GetInt("money", 0)
                                                                    + "";
            if (isGun)
            {
                hasTheGun = true;
                // The OR keeps guns bought earlier: owning the MP7A1 (2) and buying the AW50 (4)
                // saves 6.
                PlayerPrefs.SetInt("gunType", PlayerPrefs.GetInt("gunType", 0) | gun);

                 buyBullet.gameObject.SetActive(true);
                 bulletLefts.gameObject.SetActive(true);
                 equipped.gameObject.SetActive(true);
                 // Matches what Start does for owned guns, but uses the assigned bulletLefts and
                 // equipped objects instead of finding BulletLeft by name.
                 this.gameObject.SetActive(false);
              
            }
            else if (gameObject.name == "BBuyBomb")
                {
                    // Each non-gun purchase adds a fixed amount to its own saved key: 2 bombs, 5
                    // rounds for AS50, AW50 and Bazooka, 10 for AWP, and 20 for M4A1, M134 and
                    // MP7A1.
                    PlayerPrefs.SetInt("bombnum", PlayerPrefs.GetInt("bombnum", 0) + 2);
                    bombLabel.text = "" + PlayerPrefs.GetInt("bombnum",0);
                }

            else if (gameObject.name == "BBuyAS50Bullet")
                {
                    // bulletLeft is the label assigned to show this item's count; GunBulletLeft
                    // reads the same keys when the scene starts.
                    PlayerPrefs.SetInt("AS50num", PlayerPrefs.GetInt("AS50num", 0) + 5);
                    bulletLeft.text = " " + PlayerPrefs.GetInt("AS50num",0);
                }
                else if (gameObject.name == "BBuyAW50Bullet")
                {
                    PlayerPrefs.SetInt("AW50num", PlayerPrefs.GetInt("AW50num", 0) + 5);
                    bulletLeft.text = " " + PlayerPrefs.GetInt("AW50num", 0);
                }
                else if (gameObject.name == "BBuyM4A1Bullet")
                {
                    PlayerPrefs.SetInt("M4A1num", PlayerPrefs.GetInt("M4A1num", 0) + 20);
                    bulletLeft.text = " " + PlayerPrefs.GetInt("M4A1num", 0);
                }
                else if (gameObject.name == "BBuyM134Bullet")
                {
                    PlayerPrefs.SetInt("M134num", PlayerPrefs.GetInt("M134num", 0) + 20);
                    bulletLeft.text = " " + PlayerPrefs.GetInt("M134num", 0);
                }
                else if (gameObject.name == "BBuyBazookaBullet")
                {
                    PlayerPrefs.SetInt("Bazookanum", PlayerPrefs.GetInt("Bazookanum", 0) + 5);
                    bulletLeft.text = " " + PlayerPrefs.GetInt("Bazookanum", 0);
                }
                else if (gameObject.name == "BBuyAWPBullet")
                {
                    PlayerPrefs.SetInt("AWPnum", PlayerPrefs.GetInt("AWPnum", 0) + 10);
                    bulletLeft.text = " " + PlayerPrefs.GetInt("AWPnum", 0);
                }
                else if (gameObject.name == "BBuyMP7A1Bullet")
                {
                    PlayerPrefs.SetInt("MP7A1num", PlayerPrefs.GetInt("MP7A1num", 0) + 20);
                    bulletLeft.text = " " + PlayerPrefs.GetInt("MP7A1num", 0);
                }
             
            
            // Every successful purchase ends here, with a message naming the item set in Start.
            notice.Show("You get "+gunName);
        }
        else
        {
            notice.Show("NO Enough money!");
           
        }
        
     
    }

   
}
