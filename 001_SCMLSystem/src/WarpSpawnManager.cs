/*
 * Builds and recycles the warp-zone track. Awake picks one random template index per block, using
 * StatePlayer.WarpDistance.Value as the count, and registers itself in GameManager.WarpManager.
 * spawnwarpblocks attaches to the warp camera and chains blocks end to end, starting at the
 * camera's right edge. It fills only the first MaxBlock blocks with components, then adds a finish
 * block. spawnBlock fills the next block and removes the oldest one, while destroyallblocks tears
 * everything down, one child per frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WarpSpawnManager : MonoBehaviour {
	public int MaxBlock=2;
	[HideInInspector]
	public List<WarpBlockManager> WarpBlocks;
	
	public WarpBlockManager BlockFinishTemplate;
	public List<WarpBlockManager> BlockTemplate;
	[HideInInspector]
	public Vector3 EndPoint;
	Transform _defaultparent;

	int _currentblock;
	List<int> _shuffleid;
	
	void Awake(){
		_defaultparent=transform.parent;
		WarpBlocks=new List<WarpBlockManager>();
		_currentblock=0;
		initShuffleID();
		GameManager.WarpManager=this;
	}

	void initShuffleID(){
		_shuffleid=new List<int>();
		for(int i=0;i<StatePlayer.WarpDistance.Value;i++){
			_shuffleid.Add(Random.Range(0,BlockTemplate.Count));
		}
	}

	IEnumerator spawnwarpblocks(){
		transform.parent=GameManager.WarpCamera.transform;
		_currentblock=0;

		EndPoint=GameManager.WarpCamera.transform.position;
		EndPoint.z=0;
		EndPoint.x+=GameManager.WarpCamera.UIFrame.Rectangle.width;

		WarpBlocks=new List<WarpBlockManager>();

		for(int i=0;i<StatePlayer.WarpDistance.Value;i++){
			WarpBlocks.Add((WarpBlockManager)Instantiate(BlockTemplate[_shuffleid[i]],EndPoint,Quaternion.identity));
			WarpBlocks[i].transform.parent=transform;
			WarpBlocks[i].name=string.Empty+i;
			// Each block's EndPoint transform becomes the spawn position of the next block, so the
			// blocks join without gaps.
			EndPoint=WarpBlocks[i].EndPoint.position;
			if(i <MaxBlock){
				yield return WarpBlocks[i].StartCoroutine("spawncomponents");
			}
			yield return new WaitForEndOfFrame();
		}
		WarpBlocks.Add((WarpBlockManager)Instantiate(BlockFinishTemplate,EndPoint,Quaternion.identity));
		WarpBlocks[WarpBlocks.Count-1].transform.parent=transform;
	}

	public void release(){
		transform.parent=_defaultparent;
	}
	
	public void spawnBlock(){
		if(WarpBlocks.Count >1){
			_currentblock++;
			WarpBlocks[_currentblock].StartCoroutine("spawncomponents");
		}
		// Once _currentblock reaches 2, the oldest block is removed and the index moves back, so
		// the active block stays at index 1 with one finished block behind it.
		if(_currentblock >1){
			WarpBlockManager wbgmTemp=WarpBlocks[0];
			WarpBlocks.Remove(wbgmTemp);
			_currentblock--;
			wbgmTemp.StartCoroutine("destroycomponents");
		}
	}

	public void destroyAllBlocks(){
		StartCoroutine("destroyallblocks");
	}

	IEnumerator destroyallblocks(){
		while(WarpBlocks.Count>0){
			WarpBlockManager temp=WarpBlocks[0];
			WarpBlocks.Remove(temp);
			for(int i=0;i<temp.transform.childCount;i++){
				Destroy(temp.transform.GetChild(i).gameObject);
				yield return new WaitForEndOfFrame();
			}
			Destroy(temp.gameObject);
		}
	}
}
