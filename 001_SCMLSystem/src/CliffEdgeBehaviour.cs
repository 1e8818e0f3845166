/*
 * While an enabled player touches this edge, a boosted player is pushed straight down at 75
 * units/s; otherwise shield is zeroed and kill_crash damage applied. Either way this collider is
 * then disabled, so it acts once.
 */
using UnityEngine;
using LanreRa;

public class CliffEdgeBehaviour : MonoBehaviour {

    void OnCollisionStay2D(Collision2D coll)
        {
            if (coll.gameObject.tag == Constant.Tag_Player && StatePlayer.Enable)
			{
                if (StatePlayer.IsEnergyBoosted)
                {
                    coll.gameObject.rigidbody2D.velocity = new Vector2(0.0f, -75.0f);
                }
                else
                {
                    StatePlayer.CurrentShield = 0;
                    coll.gameObject.GetComponent<CharacterManager>().
                        applyDamage("kill_crash", new Vector2(-330.0f, 230.0f));
                }

				collider2D.enabled = false;
			}
        }
}
