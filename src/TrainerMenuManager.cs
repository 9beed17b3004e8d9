/*
 * Swings hand back and forth: Update rotates it by handAngle degrees per second, and a repeating
 * invoke started in Awake flips the direction every maxTime seconds.
 */
using UnityEngine;

public class TrainerMenuManager : MonoBehaviour {

    public float maxTime= 1;
    public GameObject hand;
    public bool goLeft = true;
    private Vector3 currentAngle;
    public Vector3 handAngle;

    void Awake(){
        currentAngle = new Vector3 ();

        InvokeRepeating ("invertAngle", maxTime, maxTime);
    }

    public void invertAngle(){
        goLeft = !goLeft;
    }
    
    // Update is called once per frame
    void Update () {
        if(goLeft){
            // Scaling by deltaTime makes the swing independent of frame rate; with handAngle.z of
            // 30 and maxTime of 1, the hand sweeps about 30 degrees each way.
            currentAngle.x =  handAngle.x * Time.deltaTime;
            currentAngle.y =  handAngle.y * Time.deltaTime;
            currentAngle.z =  handAngle.z * Time.deltaTime;
        }else{
            currentAngle.x =  -handAngle.x * Time.deltaTime;
            currentAngle.y =  -handAngle.y * Time.deltaTime;
            currentAngle.z =  -handAngle.z * Time.deltaTime;
        }
        
        hand.transform.Rotate (currentAngle);
    }
}
