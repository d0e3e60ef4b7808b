/*
 * A tenth of a second after Start, looks up the object named EndPos. If that object lies inside
 * the x/z rectangle spanned by limite1 and limite2, enables the Showmappos point.
 */
using UnityEngine;

public class CheckFindPos : MonoBehaviour {

    public Transform limite1;
    public Transform limite2;

    public MiniMapPoint Showmappos;
    public string EndPos="FinalPointLoad";
    public string StartPos = "CarStartPoint";
	// Use this for initialization
	void Start () 
    {
        Invoke("CheckShow",0.1f);
	}
	
    void CheckShow()
    {
        var endpos = GameObject.Find(EndPos);
        var startpos = GameObject.Find(StartPos);

        if(endpos)
        {
           if(CheckInArea(limite1.position,limite2.position,endpos.transform.position))
            {
                Showmappos.enabled = true;
            }
        }
    }

    public bool CheckInArea(Vector3 a,Vector3 b,Vector3 c)
    {
        // Min and max make the corner order irrelevant, the bounds are inclusive and y is ignored.
        // Example: corners (0,0,10) and (10,0,0) contain the point (5,99,5).
        return c.x >= Mathf.Min(a.x, b.x) && c.x <= Mathf.Max(a.x, b.x) && c.z >= Mathf.Min(a.z, b.z) && c.z <= Mathf.Max(a.z, b.z);
    }

	// Update is called once per frame
	void Update ()
    {
	
	}
}
