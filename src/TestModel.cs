/*
 * Works as an on-screen editor for the object's scale, position and rotation. OnGUI draws text
 * fields, and Update parses them each frame and writes them to the transform. Ctrl+left-drag
 * shifts the x and y fields by the mouse movement. Start snapshots the starting values so the
 * reset button can restore them. Objects fetched through get carry the component disabled, and it
 * does nothing until it is enabled.
 */
using AssemblyCSharp;
using UnityEngine;

public class TestModel : MonoBehaviour
{
    /// <summary>
    /// Screen-pixel origin of the GUI; every control is placed at an offset from it.
    /// </summary>
    private int startX = 700;
    
    private int startY = 180;
    
    /// <summary>
    /// Start takes only the x of localScale, so a scale of (2, 3, 1) shows as 2, and Update then
    /// sets the scale to (2, 2, 2).
    /// </summary>
    private float scale = 1;
    
    private string x = "";
    private string y = "";
    private string z = "";
    private string rx = "";
    private string ry = "";
    private string rz = "";
    /// <summary>
    /// The fields ending in 2 hold the values captured in Start, which the reset button copies
    /// back.
    /// </summary>
    private string scale2; 
	private string x2; 
	private string y2; 
	private string z2; 
	private string rx2; 
	private string ry2; 
	private string rz2; 
    /// <summary>
    /// Mouse position at the last drag step; Vector3.zero means no drag is in progress.
    /// </summary>
    private Vector3 p=Vector3.zero;

    void Start()
    {
        scale = transform.localScale.x;

        setPosition (transform.localPosition);

        scale2=scale.ToString();

        x2=x;

        y2=y;

        z2=z;

        rx2=rx;

        ry2=ry;

        rz2=rz;
    }

    public void setPosition(Vector3 v){
        x=v.x.ToString();
        y=v.y.ToString();
        z=v.z.ToString();
        
    }

    public void setRotation(Vector3 r){
        rx=r.x.ToString();
        ry=r.y.ToString();
        rz=r.z.ToString();
        
    }

    void OnGUI()
    {
        GUI.Label(new Rect(startX + 70, startY + 50, 60, 30), "缩放");

        GUI.Label(new Rect(startX + 70, startY + 78, 200, 30), "ctrl + 鼠标左键移动位置");

        GUI.Label(new Rect(startX + 70, startY + 95, 60, 30), "坐标");

        GUI.Label(new Rect(startX + 70, startY + 140, 60, 30), "旋转");

        scale2 =GUI.TextField(new Rect(startX + 100, startY + 50, 60, 30),scale2);

		x=GUI.TextField(new Rect(startX+100,startY+95,45,25),x);
		y=GUI.TextField(new Rect(startX+150,startY+95,45,25),y);
		z=GUI.TextField(new Rect(startX+200,startY+95,45,25),z);

		rx=GUI.TextField(new Rect(startX+100,startY+135,45,25),rx);
		ry=GUI.TextField(new Rect(startX+150,startY+135,45,25),ry);
		rz=GUI.TextField(new Rect(startX+200,startY+135,45,25),rz);
	
        // Reset only rewrites the text fields; the next Update applies them to the transform.
        if (GUI.Button(new Rect(startX + 100, startY + 180, 60, 30), "重置"))
        {
            scale2 = scale.ToString();
            x = x2;
            y = y2;
            z = z2;
            rx = rx2;
            ry = ry2;
            rz = rz2;
        }
    }

    public static TestModel get(GameObject g)
    {
        if (g.GetComponent<TestModel>() == null)
            g.AddComponent<TestModel>();
        // Unity calls neither Update nor OnGUI on a disabled behaviour, and Start waits until it
        // is first enabled.
        g.GetComponent<TestModel>().enabled=false;
        return g.GetComponent<TestModel>();
    }

    void Update()
    {
        // Scale is applied only when scale2 holds a number; otherwise the last scale is kept.
        float s;
        if (float.TryParse(scale2, out s))
            this.gameObject.transform.localScale = Vector3.one * s; 
        
        // Position is applied only when all three fields hold numbers.
        float px, py, pz;
        if (float.TryParse(x, out px) && float.TryParse(y, out py) && float.TryParse(z, out pz))
            this.gameObject.transform.localPosition = new Vector3(px, py, pz);

        // Rotation is applied only once all three rotation fields are non-empty; they start empty
        // until setRotation runs or the user types in them.
        if (rx != "" && ry != "" && rz != "")
        {
            this.gameObject.transform.localRotation = new Quaternion();
            this.gameObject.transform.Rotate(new Vector3(float.Parse(rx), float.Parse(ry), float.Parse(rz)));
        }

        if(Input.GetMouseButton(0)&&Input.GetKey(KeyCode.LeftControl)){
            // The drag's starting point is recorded on the first frame Ctrl and the left button
            // are both held, and releasing either one clears it.
            if(p==Vector3.zero)
                p=Input.mousePosition;
        }else{
            p=Vector3.zero;
        }

        if(p!=Vector3.zero){
            // Adds the screen-pixel mouse movement to the x and y fields; for example, x "10" plus
            // a 5 px move right becomes "15", which the next Update applies.
            x=(float.Parse(x)+(Input.mousePosition-p).x).ToString();
            y=(float.Parse(y)+(Input.mousePosition-p).y).ToString();
            p=Input.mousePosition;
        }
    }
}
