using UnityEngine;

public class HitScoreScript : MonoBehaviour {
    //how long did the damage score last?
    public float lifeSpan = 2.0f;
    //we will use this timer to check how long the bit of damage has been on screen
    public float age;
    Vector3 target;
    // Use this for initialization
    void Start () {
    }
	
	// Update is called once per frame
	void Update () {

        //if it has been on sceen for longer than the lifeSpan
        if (age >= lifeSpan)
        {
            //set the age back to 0 for the next time the pool is called
            age = 0.0f;
            ///change flag
            tag = "ready";
            //set the damage so that it is no longer active
            this.gameObject.SetActive(false);
            // With age reset to zero, the next activation recomputes the target from its new
            // position.
            return;
        }
        //if we have just instantiated this object
      
        if (age == 0)
        {
            // Zero age marks the first frame since activation, so the target is fixed one unit
            // above the starting point.
            target = new Vector3(transform.position.x, transform.position.y + 1, transform.position.z);
        }

        age += Time.deltaTime;


        // Each frame covers only a deltaTime fraction of the remaining distance, so the motion
        // eases out.
        transform.position = Vector3.Lerp(transform.position, target, Time.deltaTime);
    }
}
