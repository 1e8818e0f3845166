/*
 * Plays SCML skeletal animations on a Unity object. Awake parses the SCMLSource asset, loads each
 * folder's sprites and builds the animation list. It then creates one bone transform and one
 * sprite object for each entry in the first key of animation 0, and all later key data is matched
 * to them by list index. Each Update advances a clock (_currentinterval) by deltaTime times
 * _speed. When the clock reaches _checkpoint the next key becomes selected and parents and sprites
 * are reapplied; between keys, tween interpolates a working copy (_currentframe) that
 * drawFrameObject writes into the transforms. The playAnimation overloads reset frame, clock and
 * checkpoint, and the sign passed to setSpeed chooses forward or reverse play.
 */
using UnityEngine;
using System.Collections.Generic;
using SCMLSystem;

public class AnimationSprite : MonoBehaviour 
{
	#region SCML Fields
	/// <summary>
	/// Parsed once in Awake; changing it afterwards has no effect.
	/// </summary>
	public TextAsset SCMLSource;
	/// <summary>
	/// Divisor from SCML pixel units to Unity units: with 100, a key position of (250, -50) becomes
	/// (2.5, -0.5). A value of 0 makes every drawn position infinite or NaN.
	/// </summary>
	public float UnitPixel;
	public bool FlipX = false;
	public bool FlipY = false;
	/// <summary>
	/// Applied through setSpeed in Awake: its magnitude is clock units per second, and a negative
	/// value plays keys in reverse.
	/// </summary>
	public float Speed;
	public string AnimName;
	/// <summary>
	/// Overrides the animation's own Looping flag, but only for the animation started in Awake.
	/// </summary>
	public bool IsLoopingAnim;
	#endregion

	#region Private properties
	SCMLAnimData _data;
	bool _isanimating;
	bool _islooping;
	/// <summary>
	/// Sprites by [folder index][file index], looked up from FrameObject.FolderID and FileID in
	/// applySprites.
	/// </summary>
	List<List<Sprite>> _sprites;
	/// <summary>
	/// Matched by index with the FrameBones list of whatever key is in use, as _objects is with
	/// FrameObjects.
	/// </summary>
	List<Transform> _bones;
	List<Transform> _objects;
	List<Anim> _animations;
	/// <summary>
	/// The key being left (_selectedanim/_selectedframe) and the key being approached
	/// (_nextanim/_nextframe); prepareFrame always sets _nextanim equal to _selectedanim.
	/// </summary>
	int _selectedframe;
	int _nextframe;
	int _selectedanim;
	int _nextanim;
	/// <summary>
	/// Play clock, reset to 0 on each start or loop; _checkpoint is the clock value at which the
	/// next key gets selected.
	/// </summary>
	float _currentinterval;
	float _checkpoint;
	/// <summary>
	/// Copy of the selected key that tween overwrites and drawFrameObject draws.
	/// </summary>
	AnimationFrame _currentframe;
	float _speed;
	/// <summary>
	/// +1 forward or -1 reverse, set by setSpeed; it is 0 until Awake sets it.
	/// </summary>
	int _framedir;
	/// <summary>
	/// Receives onAnimationEnd when a non-looping animation ends; the overloads without a listener
	/// clear it.
	/// </summary>
	IAnimationListener _listener;
	#endregion

	#region Get/Set
	/// <summary>
	/// Becomes true only at the end of Awake, after bones, objects and the first animation are set
	/// up.
	/// </summary>
	public bool IsReady
	{
		get; 
		set
		;
	}
	#endregion

	void Awake()
	{
		IsReady = false;
		_sprites = new List<List<Sprite>>();
		_bones = new List<Transform>();
		_objects = new List<Transform>();
		_animations = new List<Anim>();

		SCMLReader reader = new SCMLReader();
		_data = reader.readDatas(SCMLSource);

		_isanimating = false;

		AnimationManager animmanager = new AnimationManager();
		// One sprite list per folder, in folder order, which gives the first index of _sprites.
		foreach(SCMLFolder folder in _data.Folders)
		{
			List<Sprite> list = animmanager.loadSprites(folder);
			_sprites.Add(list);        
		}
		
		_animations = animmanager.buildAnimations(_data);
		_selectedanim = 0;
		_nextanim = 0;
		
		_selectedframe = 0;
		_nextframe = 1;
		// Makes _currentframe a copy of animation 0's first key; initParent draws it below, and it
		// stays shown if AnimName is never found.
		prepareFrame();
		
		_islooping = _animations[_selectedanim].Looping;
		
		_currentinterval = 0.0f;
		_checkpoint = _animations[_nextanim].Frames[_nextframe].Interval;
		_framedir = 1;
		_speed = 1000;
		
		// Bone and object counts come from the first key of animation 0 only; every later
		// animation drives these same transforms by index.
		GameObject bone = (GameObject)Resources.Load("Animation Sprites/DefaultData/bone", typeof(GameObject));
		foreach(FrameBone b in _animations[_selectedanim].Frames[0].FrameBones)
		{
			_bones.Add(((GameObject)Instantiate(bone, Vector3.zero, Quaternion.identity)).transform);
			_bones[_bones.Count-1].name = b.Name;
			_bones[_bones.Count-1].localPosition = Vector3.zero;
			// Copies this object's layer, so camera culling masks treat bones and sprites like
			// their owner.
			_bones[_bones.Count-1].gameObject.layer = gameObject.layer;
		}
		
		GameObject spriteobj = (GameObject)Resources.Load("Animation Sprites/DefaultData/sprite_object", typeof(GameObject));
		foreach(FrameObject o in _animations[_selectedanim].Frames[0].FrameObjects)
		{
			_objects.Add(((GameObject)Instantiate(spriteobj, Vector3.zero, Quaternion.identity)).transform);
			_objects[_objects.Count-1].name = o.Name;
			_objects[_objects.Count-1].localPosition = Vector3.zero;
			_objects[_objects.Count-1].gameObject.layer = gameObject.layer;
			// Child 0 of the sprite object prefab holds the SpriteRenderer; every other method
			// reaches the sprite through GetChild(0).
			_objects[_objects.Count-1].GetChild(0).gameObject.layer = gameObject.layer;
		}
		
		_listener = null;
		
		// Order matters: initParent parents and draws the pose, applySprites sets sprites, and
		// setSpeed must run before playAnimation because playAnimation picks the first or last key
		// from _framedir.
		initParent();
		applySprites();
		setSpeed(Speed);
		playAnimation(AnimName);
		// Comes after playAnimation, which would otherwise set _islooping from the animation's
		// Looping flag. If AnimName matches no animation, _isanimating stays false and nothing
		// plays.
		_islooping = IsLoopingAnim;
		IsReady = true;
	}
	
	/// <summary>
	/// Parents each bone and object by the ParentID in the first key of the selected animation: a
	/// negative ID means this object's transform, otherwise the bone at that index. Unity's parent
	/// setter keeps world pose, so drawFrameObject runs at the end to reapply local values. Entries
	/// are read by position, so that key must hold at least as many bones and objects as Awake
	/// created.
	/// </summary>
	void initParent()
	{
		for (int i = 0; i < _bones.Count; i++ )
		{
			if(_animations[_selectedanim].Frames[0].FrameBones[i].ParentID < 0)
			{
				_bones[i].parent = transform;
			}
			else
			{
				_bones[i].parent = _bones[_animations[_selectedanim].Frames[0].FrameBones[i].ParentID];
			}
		}

		for (int i = 0; i < _objects.Count; i++ )
		{
			if(_animations[_selectedanim].Frames[0].FrameObjects[i].ParentID < 0)
			{
				_objects[i].parent = transform;
			}
			else
			{
				_objects[i].parent = _bones[_animations[_selectedanim].Frames[0].FrameObjects[i].ParentID];
			}
		}

		drawFrameObject();
	}
	
	void Start()
	{
	}
	
	void Update()
	{
		// Runs even when stopped, so a change to FlipX or FlipY shows on the next frame.
		checkFlip();
		
		if(_isanimating)
		{
			// The clock has passed the next key's time, so that key becomes the selected one.
			if(_currentinterval >= _checkpoint)
			{
				_selectedanim = _nextanim;
				_selectedframe = _nextframe;
				
				//end of Anim
				if(_currentinterval >= _animations[_selectedanim].Time)
				{
					// Wraps only when the key just reached is the last one in the play direction,
					// and the clock restarts at 0. Example: Time 1000 with keys 0..2 playing
					// forward; reaching key 2 with the clock at 1000 or more gives frame 0 and
					// clock 0.
					if(_islooping)
					{
						if(_framedir > 0 && _selectedframe >= _animations[_selectedanim].Frames.Count-1)
						{
							_selectedframe = 0;
							_currentinterval = 0;
						}
						else if(_framedir < 0 && _selectedframe <= 0)
						{
							_selectedframe = _animations[_selectedanim].Frames.Count-1;
							_currentinterval = 0;
						}
						_isanimating = true;
					}
					else //if not looping
					{
						// The pose last drawn stays in place. The listener is notified only here,
						// so a looping animation never calls it.
						_isanimating = false;
						if(_listener != null){_listener.onAnimationEnd(this);}
					}
				}

				if(_isanimating)
				{
					// Only a running animation gets a new working copy and checkpoint; after
					// stopping, parents and sprites of the selected key are still applied below.
					prepareFrame();
					setCheckPoint();
				}
				initParent();
				applySprites();
			}

			// Advances after the key check, so a crossing is handled on the next Update. With
			// _speed 1000 and deltaTime 0.016, the clock grows by 16.
			_currentinterval += (Time.deltaTime * _speed);

			// Interpolates only between two distinct keys. In a single-key animation both indices
			// match, so the copied pose stays fixed and getTweenValue never sees a zero time span
			// from it.
			if(_selectedanim != _nextanim || _selectedframe != _nextframe)
			{
				tween(_currentinterval);
			}
			drawFrameObject();
		}
	}
	
	/// <summary>
	/// Forces the sign of localScale x and y from the flags while keeping their magnitudes: (2, 1,
	/// 1) becomes (-2, 1, 1) with FlipX and returns to (2, 1, 1) without it. Because this runs on
	/// every Update, any sign another script gives to x or y is overwritten.
	/// </summary>
	void checkFlip()
	{
		if(FlipX)
		{
			transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x)* -1,transform.localScale.y,transform.localScale.z);
		}
		else{
			transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x),transform.localScale.y,transform.localScale.z);
		}
		if(FlipY)
		{
			transform.localScale = new Vector3(transform.localScale.x,Mathf.Abs(transform.localScale.y) * -1,transform.localScale.z);
		}
		else{
			transform.localScale = new Vector3(transform.localScale.x,Mathf.Abs(transform.localScale.y),transform.localScale.z);
		}
	}
	
	/// <summary>
	/// Reverse play maps the rising clock onto time counted back from the end, so clock c stands
	/// for animation time Time - c. With Time 1000 and a next key at 400, the checkpoint is 600.
	/// </summary>
	void setCheckPoint()
	{
		if(_framedir < 0)
		{
			_checkpoint = _animations[_nextanim].Time - _animations[_nextanim].Frames[_nextframe].Interval;
		}
		else
		{
			_checkpoint = _animations[_nextanim].Frames[_nextframe].Interval;
		}
	}
	
	/// <summary>
	/// Linearly interpolates each bone and object value of _currentframe between the selected and
	/// next keys, converting key times to clock values the same way setCheckPoint does. For angles,
	/// the target may be shifted by 360 so the rotation runs in the direction the key's Spin asks
	/// for.
	/// </summary>
	void tween(float currentTime)
	{
		float currentframetime = 0;
		float nextframetime = 0;
		
		if(_framedir < 0)
		{
			nextframetime = _animations[_selectedanim].Time - _animations[_nextanim].Frames[_nextframe].Interval;
			currentframetime = _animations[_selectedanim].Time - _currentframe.Interval;
		}
		else
		{
			currentframetime = _currentframe.Interval;
			nextframetime = _animations[_nextanim].Frames[_nextframe].Interval;
		}
		
		for (int i = 0; i < _currentframe.FrameBones.Count; i++)
		{
			//LocalAngle
			if(_framedir > 0)
			{
				// Spin 0 keeps the angle copied from the selected key, so the rotation jumps when
				// the next key is reached.
				if(_currentframe.FrameBones[i].Spin == 0)
				{
					_currentframe.FrameBones[i].LocalAngle = _currentframe.FrameBones[i].LocalAngle;
				}
				else if(_currentframe.FrameBones[i].Spin == 1 && 
						_animations[_nextanim].Frames[_nextframe].FrameBones[i].LocalAngle - _currentframe.FrameBones[i].LocalAngle < 0)
				{
					// Spin 1 needs a rising angle: going from 350 toward 10 gives a difference of
					// -340, so the target becomes 370 and the midpoint is 360. The test reads the
					// angle already tweened into _currentframe, not the stored key angle.
					_currentframe.FrameBones[i].LocalAngle = getTweenValue(currentTime, currentframetime, nextframetime,
					                                                       _animations[_selectedanim].Frames[_selectedframe].FrameBones[i].LocalAngle,
					                                                       _animations[_nextanim].Frames[_nextframe].FrameBones[i].LocalAngle + 360);
				}
				else if(_currentframe.FrameBones[i].Spin == -1 &&
				        _animations[_nextanim].Frames[_nextframe].FrameBones[i].LocalAngle - _currentframe.FrameBones[i].LocalAngle > 0)
				{
					// Spin -1 needs a falling angle: going from 10 toward 350 becomes going from
					// 10 toward -10.
					_currentframe.FrameBones[i].LocalAngle = getTweenValue(currentTime, currentframetime, nextframetime,
					                                                       _animations[_selectedanim].Frames[_selectedframe].FrameBones[i].LocalAngle,
					                                                       _animations[_nextanim].Frames[_nextframe].FrameBones[i].LocalAngle - 360);
				}
				else
				{
					_currentframe.FrameBones[i].LocalAngle = getTweenValue(currentTime, currentframetime, nextframetime,
					                                                       _animations[_selectedanim].Frames[_selectedframe].FrameBones[i].LocalAngle,
					                                                       _animations[_nextanim].Frames[_nextframe].FrameBones[i].LocalAngle);
				}
			}
			else
			{
				// In reverse, the segment belongs to the earlier key, which is now the next key,
				// so its Spin applies with the direction inverted. Going back from 10 to 350 with
				// Spin 1 targets -10, which undoes a forward 350 to 370. Spin 0 has no branch here
				// and falls through to plain interpolation.
				if(_animations[_nextanim].Frames[_nextframe].FrameBones[i].Spin == 1 && 
						_currentframe.FrameBones[i].LocalAngle - _animations[_nextanim].Frames[_nextframe].FrameBones[i].LocalAngle < 0)
				{
					_currentframe.FrameBones[i].LocalAngle = getTweenValue(currentTime, currentframetime, nextframetime,
					                                                       _animations[_selectedanim].Frames[_selectedframe].FrameBones[i].LocalAngle,
					                                                       _animations[_nextanim].Frames[_nextframe].FrameBones[i].LocalAngle - 360);
				}
				else if(_animations[_nextanim].Frames[_nextframe].FrameBones[i].Spin == -1 &&
				        _currentframe.FrameBones[i].LocalAngle - _animations[_nextanim].Frames[_nextframe].FrameBones[i].LocalAngle > 0)
				{
					_currentframe.FrameBones[i].LocalAngle = getTweenValue(currentTime, currentframetime, nextframetime,
					                                                       _animations[_selectedanim].Frames[_selectedframe].FrameBones[i].LocalAngle,
					                                                       _animations[_nextanim].Frames[_nextframe].FrameBones[i].LocalAngle + 360);
				}
				else
				{
					_currentframe.FrameBones[i].LocalAngle = getTweenValue(currentTime, currentframetime, nextframetime,
					                                                       _animations[_selectedanim].Frames[_selectedframe].FrameBones[i].LocalAngle,
					                                                       _animations[_nextanim].Frames[_nextframe].FrameBones[i].LocalAngle);
				}
			}
			// Position, scale and AbsScale interpolate directly, with no wrap.
			_currentframe.FrameBones[i].LocalPosition = getTweenValue3(currentTime, currentframetime, nextframetime, 
			                                                          _animations[_selectedanim].Frames[_selectedframe].FrameBones[i].LocalPosition,
			                                                          _animations[_nextanim].Frames[_nextframe].FrameBones[i].LocalPosition);
			_currentframe.FrameBones[i].LocalScale = getTweenValue(currentTime, currentframetime, nextframetime,
			                                                       _animations[_selectedanim].Frames[_selectedframe].FrameBones[i].LocalScale,
			                                                       _animations[_nextanim].Frames[_nextframe].FrameBones[i].LocalScale);
			_currentframe.FrameBones[i].AbsScale = getTweenValue(currentTime, currentframetime, nextframetime, 
			                                                    _animations[_selectedanim].Frames[_selectedframe].FrameBones[i].AbsScale,
			                                                    _animations[_nextanim].Frames[_nextframe].FrameBones[i].AbsScale);
		}
		
		for(int i = 0; i < _currentframe.FrameObjects.Count; i++)
		{
			if(_framedir > 0)
			{
				if(_currentframe.FrameObjects[i].Spin == 0)
				{
					_currentframe.FrameObjects[i].LocalAngle = _currentframe.FrameObjects[i].LocalAngle;
				}
				else if(_currentframe.FrameObjects[i].Spin == 1 && _animations[_nextanim].Frames[_nextframe].FrameObjects[i].LocalAngle - _currentframe.FrameObjects[i].LocalAngle < 0)
				{
					_currentframe.FrameObjects[i].LocalAngle = getTweenValue(currentTime, currentframetime, nextframetime,
					                                                         _animations[_selectedanim].Frames[_selectedframe].FrameObjects[i].LocalAngle, _animations[_nextanim].Frames[_nextframe].FrameObjects[i].LocalAngle + 360);
				}
				else if(_currentframe.FrameObjects[i].Spin == -1 && _animations[_nextanim].Frames[_nextframe].FrameObjects[i].LocalAngle - _currentframe.FrameObjects[i].LocalAngle > 0)
				{
					_currentframe.FrameObjects[i].LocalAngle = getTweenValue(currentTime, currentframetime, nextframetime,
					                                                         _animations[_selectedanim].Frames[_selectedframe].FrameObjects[i].LocalAngle, _animations[_nextanim].Frames[_nextframe].FrameObjects[i].LocalAngle - 360);
				}
				else
				{
					_currentframe.FrameObjects[i].LocalAngle = getTweenValue(currentTime, currentframetime, nextframetime,
					                                                         _animations[_selectedanim].Frames[_selectedframe].FrameObjects[i].LocalAngle, _animations[_nextanim].Frames[_nextframe].FrameObjects[i].LocalAngle);
				}
			}
			else
			{
				if(_animations[_nextanim].Frames[_nextframe].FrameObjects[i].Spin == 1 && _currentframe.FrameObjects[i].LocalAngle - _animations[_nextanim].Frames[_nextframe].FrameObjects[i].LocalAngle < 0)
				{
					_currentframe.FrameObjects[i].LocalAngle = getTweenValue(currentTime, currentframetime, nextframetime,
					                                                         _animations[_selectedanim].Frames[_selectedframe].FrameObjects[i].LocalAngle, _animations[_nextanim].Frames[_nextframe].FrameObjects[i].LocalAngle - 360);
				}
				else if(_animations[_nextanim].Frames[_nextframe].FrameObjects[i].Spin == -1 && _currentframe.FrameObjects[i].LocalAngle - _animations[_nextanim].Frames[_nextframe].FrameObjects[i].LocalAngle > 0)
				{
					_currentframe.FrameObjects[i].LocalAngle = getTweenValue(currentTime, currentframetime, nextframetime,
					                                                         _animations[_selectedanim].Frames[_selectedframe].FrameObjects[i].LocalAngle, _animations[_nextanim].Frames[_nextframe].FrameObjects[i].LocalAngle + 360);
				}
				else
				{
					_currentframe.FrameObjects[i].LocalAngle = getTweenValue(currentTime, currentframetime, nextframetime,
					                                                         _animations[_selectedanim].Frames[_selectedframe].FrameObjects[i].LocalAngle, _animations[_nextanim].Frames[_nextframe].FrameObjects[i].LocalAngle);
				}
			}
			_currentframe.FrameObjects[i].LocalPosition = getTweenValue3(currentTime, currentframetime, nextframetime,
			                                                            _animations[_selectedanim].Frames[_selectedframe].FrameObjects[i].LocalPosition,
			                                                            _animations[_nextanim].Frames[_nextframe].FrameObjects[i].LocalPosition);
			_currentframe.FrameObjects[i].LocalScale = getTweenValue(currentTime, currentframetime, nextframetime, 
			                                                         _animations[_selectedanim].Frames[_selectedframe].FrameObjects[i].LocalScale,
			                                                         _animations[_nextanim].Frames[_nextframe].FrameObjects[i].LocalScale);
			// Origin goes through the Vector2 overload, so its z is dropped and comes back as 0.
			_currentframe.FrameObjects[i].Origin = (Vector3)getTweenValue(currentTime, currentframetime, nextframetime,
			                                                          (Vector2)_animations[_selectedanim].Frames[_selectedframe].FrameObjects[i].Origin,
			                                                          (Vector2)_animations[_nextanim].Frames[_nextframe].FrameObjects[i].Origin);
			_currentframe.FrameObjects[i].Alpha = getTweenValue(currentTime, currentframetime, nextframetime,
			                                                   _animations[_selectedanim].Frames[_selectedframe].FrameObjects[i].Alpha,
			                                                   _animations[_nextanim].Frames[_nextframe].FrameObjects[i].Alpha);
		}
	}
	
	/// <summary>
	/// Straight-line interpolation from currentFrameValue at currentFrameTime to nextFrameValue at
	/// nextFrameTime, with no clamping outside that span. Example: times 100 and 200, values 0 and
	/// 90, currentTime 150 gives 45.
	/// </summary>
	float getTweenValue(float currentTime, float currentFrameTime, float nextFrameTime, float currentFrameValue, float nextFrameValue)
	{
		float tween = currentFrameValue + (nextFrameValue - currentFrameValue) * (currentTime - currentFrameTime) / (nextFrameTime - currentFrameTime);
		return tween;
	}
	
	Vector2 getTweenValue(float currentTime, float currentFrameTime, float nextFrameTime, Vector2 currentFrameValue, Vector2 nextFrameValue)
	{
		Vector2 tween = currentFrameValue + (nextFrameValue - currentFrameValue) * (currentTime - currentFrameTime) / (nextFrameTime - currentFrameTime);
		return tween;
	}
	
	Vector3 getTweenValue3(float currentTime, float currentFrameTime, float nextFrameTime, Vector3 currentFrameValue, Vector3 nextFrameValue)
	{
		Vector3 tween = currentFrameValue + (nextFrameValue - currentFrameValue) * (currentTime - currentFrameTime) / (nextFrameTime - currentFrameTime);
		return tween;
	}
	
	/// <summary>
	/// Stores a Clone of the selected key in _currentframe for tween to overwrite, and points the
	/// next key one step in the play direction within the same animation. A single-key animation
	/// uses the same key as next.
	/// </summary>
	void prepareFrame()
	{
		_currentframe = _animations[_selectedanim].Frames[_selectedframe].Clone();
		_nextanim = _selectedanim;
		if(_animations[_selectedanim].Frames.Count > 1)
		{
			_nextframe = _selectedframe + _framedir;
		}
		else{
			_nextframe = _selectedframe;
		}
	}
	
	/// <summary>
	/// Writes _currentframe into the transforms, dividing pixel values by UnitPixel. Bones get a
	/// local position and a local z rotation; child bone positions are scaled by AbsScale, and root
	/// bones also have their local scale reset to 1.
	/// </summary>
	void drawFrameObject()
	{       
		//Draw Bone
		for(int i = 0; i < _currentframe.FrameBones.Count; i++)
		{
			Vector3 localpos = Vector3.zero;
			float angle = _currentframe.FrameBones[i].LocalAngle;
			
			localpos.x += _currentframe.FrameBones[i].LocalPosition.x;
			localpos.y += _currentframe.FrameBones[i].LocalPosition.y;
			localpos.z += _currentframe.FrameBones[i].LocalPosition.z;
			if(_currentframe.FrameBones[i].ParentID >= 0)
			{
				_bones[i].localPosition = new Vector3(localpos.x * _currentframe.FrameBones[i].AbsScale.x, localpos.y * _currentframe.FrameBones[i].AbsScale.y, localpos.z) / UnitPixel;
			}
			else
			{
				_bones[i].localPosition = new Vector3(localpos.x, localpos.y, localpos.z) / UnitPixel;
				_bones[i].localScale = new Vector3(1,1,1);
			}
			
			Vector3 angles = Vector3.zero;
			_bones[i].localEulerAngles = new Vector3(angles.x, angles.y, angles.z + angle);
		}
		
		for (int i = 0; i < _currentframe.FrameObjects.Count; i++ )
		{
			FrameObject obj = _currentframe.FrameObjects[i];
			if(obj.ParentID >= 0)
			{	
				// The object's scale and position are multiplied by its parent bone's AbsScale
				// here, the same way child bone positions are.
				_objects[i].localScale = new Vector3(_currentframe.FrameObjects[i].LocalScale.x * _currentframe.FrameBones[obj.ParentID].AbsScale.x, _currentframe.FrameObjects[i].LocalScale.y * _currentframe.FrameBones[obj.ParentID].AbsScale.y, 1);

				Vector3 localpos = Vector3.zero;
				localpos.x += (obj.LocalPosition.x * _currentframe.FrameBones[obj.ParentID].AbsScale.x);
				localpos.y += (obj.LocalPosition.y * _currentframe.FrameBones[obj.ParentID].AbsScale.y);
				localpos.z += obj.LocalPosition.z;
				_objects[i].localPosition = new Vector3(localpos.x, localpos.y, localpos.z) / UnitPixel;
				
				Vector3 originlocalpos = Vector3.zero;
				originlocalpos = new Vector3(obj.Origin.x, obj.Origin.y, 0);
				// Shifts the sprite child by minus Origin, so the pivot sits on the object's
				// transform and rotation turns about it. Origin (32, 16) with UnitPixel 100 moves
				// the child to (-0.32, -0.16).
				_objects[i].GetChild(0).localPosition = originlocalpos * -1 / UnitPixel;
				// Only alpha changes; the material keeps its RGB.
				_objects[i].GetChild(0).renderer.material.color = new Color(_objects[i].GetChild(0).renderer.material.color.r, 
				                                                 		 _objects[i].GetChild(0).renderer.material.color.g, 
				                                                 		 _objects[i].GetChild(0).renderer.material.color.b, 
				                                                 		 obj.Alpha);

				float angle = obj.LocalAngle;
				// Rotation is set in world space as the parent bone's world angles plus LocalAngle
				// on z.
				Vector3 angles = new Vector3(_bones[obj.ParentID].eulerAngles.x, _bones[obj.ParentID].eulerAngles.y, _bones[obj.ParentID].eulerAngles.z);
				_objects[i].eulerAngles = new Vector3(angles.x, angles.y, angles.z + angle);
			}
			else
			{
				Vector3 originlocalpos = Vector3.zero;
				
				_objects[i].localScale = new Vector3(_currentframe.FrameObjects[i].LocalScale.x, _currentframe.FrameObjects[i].LocalScale.y, 1);
				
				float angle = obj.LocalAngle;
				Vector3 localpos = Vector3.zero;
				localpos.x += obj.LocalPosition.x;
				localpos.y += obj.LocalPosition.y;
				localpos.z += obj.LocalPosition.z;
				originlocalpos = new Vector3(obj.Origin.x, obj.Origin.y, 0);
				_objects[i].GetChild(0).localPosition = originlocalpos * -1 / UnitPixel;
				_objects[i].GetChild(0).localPosition = originlocalpos * -1 / UnitPixel;
				_objects[i].GetChild(0).renderer.material.color = new Color(_objects[i].GetChild(0).renderer.material.color.r, 
				                                                 		 _objects[i].GetChild(0).renderer.material.color.g, 
				                                                 		 _objects[i].GetChild(0).renderer.material.color.b, 
				                                                  		 obj.Alpha);

				_objects[i].localPosition = new Vector3(localpos.x, localpos.y, localpos.z) / UnitPixel;
				// Root objects use this object's world angles plus LocalAngle.
				Vector3 angles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z);
				_objects[i].eulerAngles = new Vector3(angles.x, angles.y, angles.z + angle);
			}
		}
	}
	
	/// <summary>
	/// Sets each object's sprite from the selected key frame by folder and file ID. A renderer
	/// is hidden at zero alpha and shown again at a key with alpha.
	/// </summary>
	void applySprites()
	{
		// Reads the stored key rather than _currentframe, since sprite choice and visibility
		// change only at key changes.
		for (int i = 0; i < _animations[_selectedanim].Frames[_selectedframe].FrameObjects.Count; i++ )
		{
			{
				FrameObject obj = _animations[_selectedanim].Frames[_selectedframe].FrameObjects[i];
				// Folder and file IDs index _sprites by list position.
				_objects[i].GetChild(0).GetComponent<SpriteRenderer>().sprite = _sprites[obj.FolderID][obj.FileID];
				if(obj.Alpha <= 0)
				{
					_objects[i].GetChild(0).renderer.enabled = false;
				}
				else
				{
					_objects[i].GetChild(0).renderer.enabled = true;
				}
			}
		}
	}
	
	/// <summary>
	/// Starts the animation at index from its first key, or from its last when playing in reverse.
	/// The clock starts at 0, looping comes from the animation, and any listener is cleared. An
	/// index outside the list throws inside the try; the catch prints a message and stops
	/// animating.
	/// </summary>
	public void playAnimation(int index)
	{
		try{
			_listener = null;
			_selectedanim = index;
			if(_framedir < 0)
			{
				_selectedframe = _animations[_selectedanim].Frames.Count-1;
			}
			else{
				_selectedframe = 0;
			}
			prepareFrame();
			_currentinterval = 0.0f;
			setCheckPoint();
			_isanimating = true;
			_islooping = _animations[_selectedanim].Looping;
			initParent();
			applySprites();
		}
		catch{
			print ("index out of bound");
			_isanimating = false;
		}
	}
	
	/// <summary>
	/// Works like the index overload but picks the first animation whose Name matches. If none
	/// matches, only a message is printed and the current animation goes on, although the listener
	/// has already been cleared.
	/// </summary>
	public void playAnimation(string name)
	{
		try{
			_listener = null;
			bool found = false;
			for(int i = 0; i < _animations.Count; i++)
			{
				if(_animations[i].Name == name)
				{
					_selectedanim = i;
					if(_framedir < 0)
					{
						_selectedframe = _animations[_selectedanim].Frames.Count-1;
					}
					else{
						_selectedframe = 0;
					}
					
					_currentinterval = 0;
					prepareFrame();
					setCheckPoint();
					found = true;
					break;
				}
			}
			
			if(found)
			{
				_isanimating = true;
				_islooping = _animations[_selectedanim].Looping;
				initParent();
				applySprites();
			}
			else{
				print ("Animation not founded, retype it correctly");
			}
		}
		catch{
			print ("index out of bound");
			_isanimating = false;
		}
	}

	/// <summary>
	/// Looping is forced off because onAnimationEnd is called only when a non-looping animation
	/// ends.
	/// </summary>
	public void playAnimation(int index, IAnimationListener listener)
	{
		try{
			_listener = listener;
			_selectedanim = index;
			if(_framedir < 0)
			{
				_selectedframe = _animations[_selectedanim].Frames.Count-1;
			}
			else{
				_selectedframe = 0;
			}
			prepareFrame();
			_currentinterval = 0.0f;
			setCheckPoint();
			_isanimating = true;
			_islooping = false;
			initParent();
			applySprites();
		}
		catch{
			print ("index out of bound");
			_isanimating = false;
		}
	}
	
	/// <summary>
	/// Looks the animation up by name, with a listener. The listener is stored even when no
	/// animation matches, so a running animation that does not loop ends into it.
	/// </summary>
	public void playAnimation(string name, IAnimationListener listener)
	{
		try{
			_listener = listener;
			bool found = false;
			for(int i = 0; i < _animations.Count; i++)
			{
				if(_animations[i].Name == name)
				{
					_selectedanim = i;
					if(_framedir < 0)
					{
						_selectedframe = _animations[_selectedanim].Frames.Count-1;
					}
					else{
						_selectedframe = 0;
					}
					
					_currentinterval = 0;
					prepareFrame();
					setCheckPoint();
					found = true;
					break;
				}
			}
			
			if(found)
			{
				_isanimating = true;
				_islooping = false;
				initParent();
				applySprites();
			}
			else{
				print ("Animation not founded, retype it correctly");
			}
		}
		catch{
			print ("index out of bound");
			_isanimating = false;
		}
	}

	/// <summary>
	/// Shows or hides every sprite at once. While animating, applySprites re-enables sprites with
	/// positive alpha at the next key change, so hiding lasts only until then.
	/// </summary>
	public bool IsRendered
	{
		set
		{
			foreach(Transform obj in _objects)
			{
				obj.GetChild(0).renderer.enabled = value;
			}
		}
	}

	/// <summary>
	/// Reads or changes looping for the current play; every playAnimation call overwrites it.
	/// </summary>
	public bool IsLooping
	{
		get{ return _islooping;}
		set{_islooping = value;}
	}

	/// <summary>
	/// The magnitude sets clock units per second and the sign sets direction: setSpeed(-500) gives
	/// _speed 500 and _framedir -1. Zero plays forward with a stopped clock. A new direction
	/// affects key choice only from the next key change or the next playAnimation call.
	/// </summary>
	public void setSpeed(float speed)
	{
		_speed = Mathf.Abs(speed);
		if(speed < 0){_framedir = -1;} else {_framedir = 1;}
	}
}
