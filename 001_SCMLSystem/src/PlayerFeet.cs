/*
 * Counts Ground-tagged colliders inside this trigger and sets IsGrounded from that count.
 */
using UnityEngine;

public class PlayerFeet : MonoBehaviour
{
    public bool IsGrounded = false;
    /// <summary>
    /// Ground colliders currently overlapping, so touching two pieces and leaving one keeps
    /// IsGrounded true.
    /// </summary>
    private int _grounds;
    
    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Ground")
        {
            _grounds++;
            IsGrounded = true;
        }
    }

    private void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Ground")
        {
            // The flag clears only once no ground collider is touched.
            _grounds--;
            IsGrounded = _grounds > 0;
        }
    }
}
