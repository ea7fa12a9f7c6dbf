using UnityEngine;

public class Ctrl_TLBody_FA : MonoBehaviour
{
    Ctrl_Aircraft_FA aircraft;

    int type_Aicraft;
    // Start is called before the first frame update
    void Start()
    {
        aircraft = GetComponentInParent<Ctrl_Aircraft_FA>();
        // The type is read once here, so later changes to the aircraft's type_Aircraft are not
        // seen by Update.
        type_Aicraft = aircraft.type_Aircraft;
    }

    // Update is called once per frame
    void Update()
    {
        
        // Only aircraft types 0, 1 and 2 get any body motion; other types leave the body
        // untouched.
        if(type_Aicraft == 0 || type_Aicraft ==1 || type_Aicraft ==2)
        {
            if (aircraft.signal_TakingOff == 1)
            {
                if (aircraft.destination_TL == 0 || aircraft.destination_TL == 1 || aircraft.destination_TL == 2)
                {
                    if (aircraft.signal_InAirport == 1)
                    {

                        // Pitches the body about its local x axis at -3 degrees per second until
                        // the right wing wheel point is no longer below the tail wheel point; at
                        // 60 fps that is about 0.05 degrees a frame.
                        if (aircraft.point_RightWingWheel.position.y < aircraft.point_TailWheel.position.y)
                        {

                            transform.Rotate((Time.deltaTime) * -3, 0, 0);

                        }

                    }
                    
                }
                if (aircraft.destination_TL == 3)
                {
                    // Eases the body back toward the aircraft root's rotation, covering about
                    // 0.075% of the remaining angle per frame at 60 fps.
                    transform.rotation = Quaternion.Lerp(transform.rotation, aircraft.gameObject.transform.rotation, Time.deltaTime * 0.045f);
                }
            }



            if (aircraft.signal_Landing == 1)
            {

                if (aircraft.destination_TL == 2)
                {
                    if (aircraft.point_RightWingWheel.position.y < aircraft.point_TailWheel.position.y)
                    {
                        // Same wheel test as at takeoff, but at a slower -0.5 degrees per second.
                        transform.Rotate((Time.deltaTime) * -0.5f, 0, 0);

                    }
                }
            }

            if (aircraft.destination_TL == 0 && aircraft.statusFlight == -1)
            {
                if (aircraft.point_RightWingWheel.position.y < aircraft.point_TailWheel.position.y)
                {
                    transform.Rotate((Time.deltaTime) * -0.5f, 0, 0);

                }
            }

         

        }

    }

 
}
