/*
 * Knocks the bar down when a "ThrowObjet"-tagged collider touches it during the Air stage. It
 * dismounts the bar, sets the master's crossed and fail flags, and calls the master's Fail two
 * seconds later.
 */
using UnityEngine;

public class ZombieBar : MonoBehaviour {

    public PoleVaultMaster poleMaster;
    public VaultBar vaultBar;
    public BoxCollider2D boxi;
    public ZombieState pole;

    void OnTriggerEnter2D(Collider2D other)
    {
        
        if (!poleMaster.playerCrossedBar && pole.currentVaultStage == ZombieState.VaultStage.Air)
        {           
            
            if (other.CompareTag("ThrowObjet"))
            {
                vaultBar.Dismount();
                // Setting this makes the first check false, so later touches are ignored.
                poleMaster.playerCrossedBar = true;
                Invoke("Fail", 2.0f);
                poleMaster.failFlag = true;
               

            }
        }
    }
    void Fail()
    {
        poleMaster.Fail();
    }
}
