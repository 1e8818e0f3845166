/*
 * When an enabled player touches this part, its parent moves under the UI frame and onto the MyUI
 * layer. A coroutine then eases the part toward a fixed UI spot. On arrival it credits the player
 * with one machine and destroys the parent. _isplaying protects a part in flight from the cleanup
 * in Update, and _istouchable lets the pickup fire only once.
 */
using UnityEngine;
using System.Collections;

public class GreenprintPickup : MonoBehaviour {
	
	/// <summary>
	/// Local position inside the UI frame where the flying part ends.
	/// </summary>
	private Vector3 _destination = new Vector3(-0.44f, 0.41f, -0.2f);
	private bool _isplaying;
	private CharacterManager _charamanager;
	private int _uilayer = -1;
	private bool _istouchable = true;

	private void Awake () {
		_uilayer = LayerMask.NameToLayer("MyUI");
	}
	
	private void Update () {
		// A full dock or an energy boost removes the parts still lying about, never one in flight.
		if((StatePlayer.MachineCount >= 4 || StatePlayer.IsEnergyBoosted) && !_isplaying) {
			Destroy(gameObject);
		}
	}
	
	private void OnTriggerEnter2D (Collider2D other) {
		if(_istouchable && other.tag == "Player" && StatePlayer.Enable) {
			_isplaying = true;
			GameManager.GameCamera.GetComponent<GameSoundManager>().playItemSFX();
			_charamanager = other.GetComponent<CharacterManager>();			
			transform.parent.parent = GameManager.UICamera.UIFrame.transform;
			transform.gameObject.layer = _uilayer;
			for(int i = 0; i < transform.childCount; i++) {
				transform.GetChild(i).gameObject.layer = _uilayer;
			}
			transform.parent.localPosition = new Vector3(transform.parent.localPosition.x, transform.parent.localPosition.y, -0.4f);			
			_istouchable = false;
			StartCoroutine("goTo");
		}
	}
	
	private IEnumerator goTo () {
		Vector3 delta = transform.parent.localPosition - _destination;
		// Each frame covers a fraction of the remaining distance (deltaTime times 5), so the loop
		// ends within 0.01 units rather than at exact arrival.
		while(delta.magnitude >= 0.01f) {
			transform.parent.localPosition = Vector3.Lerp(transform.parent.localPosition, _destination, Time.deltaTime * 5f);
			delta = transform.parent.localPosition - _destination;
			yield return new WaitForEndOfFrame();
		}
		
		if(StatePlayer.Enable) {
			_charamanager.addMachine();
		}
		Destroy(transform.parent.gameObject);
	}
}
