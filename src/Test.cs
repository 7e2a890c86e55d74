/*
 * Rotates this transform toward the Euler angles in po on each LateUpdate. It then eases the x
 * angle out of a band: values between 35 and 90 move toward 35, and values from 90 up to 330 move
 * toward 330. The A and D keys set x directly, and LateUpdate then eases it back.
 */
using UnityEngine;

public class Test : MonoBehaviour
{
    public Vector3 po;
    public Quaternion que;
    public float speed = 2.0f;
	void Start()
	{
	
	}
	
	void Update()
	{
        if(Input.GetKeyDown(KeyCode.A))
        {
            this.transform.localEulerAngles =new Vector3(89, 0, 0);
        }
        if (Input.GetKeyDown(KeyCode.D))
        {
            this.transform.localEulerAngles = new Vector3(110, this.transform.localEulerAngles.y, this.transform.localEulerAngles.z);
        }
	}

    private void LateUpdate()
    {
        Vector3 vec = this.transform.localEulerAngles;
        this.transform.rotation = Quaternion.Lerp(this.transform.rotation, Quaternion.Euler(po), Time.deltaTime * 10.0f);
        // For example, x = 60 is pulled toward 35 and x = 300 toward 330, each by Time.deltaTime *
        // speed per frame. vec keeps the y and z from before this frame's Lerp.
        if (this.transform.localEulerAngles.x >35 && this.transform.localEulerAngles.x <90)
        {
            this.transform.localEulerAngles = Vector3.Lerp(this.transform.localEulerAngles, new Vector3(35, vec.y, vec.z), Time.deltaTime * speed);

        }
        else if (this.transform.localEulerAngles.x >= 90 && this.transform.localEulerAngles.x < 330)
        {
            this.transform.localEulerAngles = Vector3.Lerp(this.transform.localEulerAngles, new Vector3(330, vec.y, vec.z), Time.deltaTime * speed);
        }
    }
}
