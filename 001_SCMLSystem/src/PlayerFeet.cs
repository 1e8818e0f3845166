using UnityEngine;

public class PlayerFeet : MonoBehaviour
{
    public bool IsGrounded = false;
    
    private void OnTriggerEnter2D(Collider2D coll)
    {
        // Only objects tagged Ground change the flag.
        if (coll.gameObject.tag == "Ground")
        {
            IsGrounded = true;
        }
    }

    private void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Ground")
        {
            // Leaving one ground collider clears the flag even while another is still touched.
            IsGrounded = false;
        }
    }
}
