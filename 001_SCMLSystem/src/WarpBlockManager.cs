using UnityEngine;
using System.Collections;

/// <summary>
/// One block of the warp zone, the warp analogue of MapBlockManager. Its root trigger sits at the
/// block's start: entering a block asks WarpSpawnManager for the next one, and entering the finish
/// block ends the warp zone. The finish block asks for no block, as none follows it.
/// </summary>
public class WarpBlockManager : MonoBehaviour {
	
	public Transform EndPoint;
	public bool FinishBlock;
	
	private bool _passed;
	
	private void OnTriggerEnter2D (Collider2D other) {
		if(other.tag == "Player" && !_passed) {
			_passed = true;
			if(FinishBlock) {
				other.GetComponent<CharacterManager>().stopWarpMode();
			} else {
				GameManager.WarpManager.spawnBlock();
			}
		}
	}
	
	/// <summary>
	/// Activates the children one per frame. A block can be asked twice (the first spawnBlock call
	/// asks again for the second block), so active children are skipped.
	/// </summary>
	IEnumerator spawncomponents () {
		for(int i = 0; i < transform.childCount; i++) {
			GameObject child = transform.GetChild(i).gameObject;
			if(!child.activeSelf) {
				child.SetActive(true);
				yield return new WaitForEndOfFrame();
			}
		}
	}
	
	/// <summary>
	/// Destroys the children one per frame from the last, so the indices left stay valid, then the
	/// block.
	/// </summary>
	IEnumerator destroycomponents () {
		for(int i = transform.childCount - 1; i >= 0; i--) {
			Destroy(transform.GetChild(i).gameObject);
			yield return new WaitForEndOfFrame();
		}
		Destroy(gameObject);
	}
}
