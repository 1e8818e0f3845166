/*
 * Kills the player once on first collision with this object; a polling coroutine re-arms it only
 * after the player is enabled again.
 */
using UnityEngine;
using System.Collections;
using LanreRa;

public class CliffBehaviour : MonoBehaviour {

	bool _triggered;

	void Start () 
	{	
	}
	
	void Update () {
	
	}

	void OnCollisionEnter2D(Collision2D coll)
        {
			if(coll.transform.tag == Constant.Tag_Player && !_triggered)
			{
                _triggered = true;
			    coll.transform.GetComponent<CharacterManager>().applyDeathFall();
                StartCoroutine("resettrigger");
			}
        }

    IEnumerator resettrigger()
    {
        // Polls every frame; if the game-over menu finishes first, the loop exits with the player
        // still disabled, so _triggered stays set.
        while (_triggered && !StatePlayer.Enable && !GameManager.UICamera.UIFrame.GameoverMenu.Finished)
        {
            yield return new WaitForEndOfFrame();
        }

        if (StatePlayer.Enable)
        {
            _triggered = false;
        }
    }
}
