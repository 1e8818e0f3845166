/*
 * Every frame, while StatePlayer.JetpackFlag is set, this object is untagged and moved from the
 * Platform layer to Default. Otherwise it is retagged Ground and put on Platform.
 */
using UnityEngine;
using LanreRa;

public class JetpackGround : MonoBehaviour {

	int _defaultlayer;
	int _platformlayer;

	void Awake () 
	{
		_defaultlayer = LayerMask.NameToLayer("Default");
		_platformlayer = LayerMask.NameToLayer("Platform");
	}
	
	void Update () {
		if(StatePlayer.JetpackFlag && gameObject.tag == Constant.Tag_Ground)
		{
			gameObject.tag = Constant.Tag_Untagged;
		}
		else if(!StatePlayer.JetpackFlag && gameObject.tag == Constant.Tag_Untagged)
		{
			gameObject.tag = Constant.Tag_Ground;
		}
		
		if(StatePlayer.JetpackFlag)
		{
			if(gameObject.tag == Constant.Tag_Ground)
			{
				gameObject.tag = Constant.Tag_Untagged;
			}
			
			if(gameObject.layer == _platformlayer)
			{
				gameObject.layer = _defaultlayer;
			}
		}
		else
		{
			// With the flag off, any tag other than Ground is overwritten, not just Untagged, and
			// the layer is forced to Platform whatever it was.
			if(gameObject.tag != Constant.Tag_Ground)
			{
				gameObject.tag = Constant.Tag_Ground;
			}
			if(gameObject.layer != _platformlayer)
			{
				gameObject.layer = _platformlayer;
			}
		}
	}
}
