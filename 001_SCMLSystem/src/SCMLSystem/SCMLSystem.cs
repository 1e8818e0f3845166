/*
 * Turns parsed SCML animation data into runtime Anim objects, each a list of AnimationFrame
 * keyframes holding positioned FrameObject sprites and FrameBone transforms.
 * AnimationManager.buildAnimations resolves each mainline key's object and bone references through
 * the animation's timelines and the folder and file tables. It then may append a closing frame at
 * the animation's full length. loadSprites loads sprite assets from Resources in file order, and
 * getBoneCount and getObjectCount report the largest per-frame counts across a set of animations.
 */
using UnityEngine;
using System.Collections.Generic;

namespace SCMLSystem
{
	///////////////START ANIMATION MANAGER START/////////////////////
	public class AnimationManager
	{
		public AnimationManager ()
		{
			
		}
		
		
		/// <summary>
		/// Each animation needs at least one mainline key, because every step after creating an
		/// Anim works on its last frame through getLastFrame.
		/// </summary>
		public List<Anim> buildAnimations(SCMLAnimData data)
		{
			List<Anim> animations = new List<Anim>();
			
			//Build each animation
			foreach (SCMLAnim animation in data.Animations)
			{
				animations.Add(new Anim(animation.Name, animation.Time));
				
				//Go through each keyframe (mainlinekey) and build timeline sprites for each object and bone reference in said keyframe
				foreach (SCMLMainlineKey key in animation.MainLine.MainlineKeys)
				{
					// One frame is added per mainline key. Interval stores the key's time, so
					// frames follow the order in which the data lists their keys.
					animations[animations.Count - 1].Frames.Add(new AnimationFrame());
					animations[animations.Count - 1].Looping = animation.Looping;
					animations[animations.Count - 1].getLastFrame().Interval = key.Time;
					
					foreach (SCMLObjectRef reference in key.ObjectReferences)
					{
						// TimelineID and TimelineKeyID are used as list indices. The cast requires
						// the referenced timeline to be a SpriteTimeline, and the bone references
						// below likewise require a BoneTimeline.
						SpriteTimeline timeline = (SpriteTimeline) animation.Timelines[reference.TimelineID];
						SpriteTimelineKey timelinekey = timeline.SpriteTimelineKeys[reference.TimelineKeyID];
						
						FrameObject frameobject = new FrameObject(timeline.ID, timelinekey.Object.FolderID, timelinekey.Object.FileID, timeline.Name);
						frameobject.ParentID = reference.ParentID;
						frameobject.Spin = timelinekey.Spin;
						// Depth is 5 times the reference count minus the ZIndex, so a higher
						// ZIndex gets a smaller z. With 3 references, ZIndex 0 gives 15 and ZIndex
						// 2 gives 13.
						frameobject.LocalPosition = new Vector3(timelinekey.Object.X, timelinekey.Object.Y, (float) -1 * reference.ZIndex + (5 * key.ObjectReferences.Count));
						// Offsets from the image centre by the pivot: a pivot of 0.5 gives 0, and
						// a pivot X of 0 on a 100-wide image gives -50.
						frameobject.Origin = new Vector3((timelinekey.Object.PivotX - 0.5f) * data.Folders[timelinekey.Object.FolderID].Files[timelinekey.Object.FileID].Width, ((timelinekey.Object.PivotY - 0.5f) * data.Folders[timelinekey.Object.FolderID].Files[timelinekey.Object.FileID].Height), 0);
						frameobject.LocalScale = new Vector2(timelinekey.Object.ScaleX, timelinekey.Object.ScaleY);
						frameobject.LocalAngle = timelinekey.Object.Angle;
						frameobject.Alpha = timelinekey.Object.Alpha;
						// Image size is scaled by 1/100, so a 200 by 50 image gives 2 by 0.5.
						frameobject.Width = (float) data.Folders[frameobject.FolderID].Files[frameobject.FileID].Width/100;
						frameobject.Height = (float) data.Folders[frameobject.FolderID].Files[frameobject.FileID].Height/100;
						
						animations[animations.Count - 1].getLastFrame().FrameObjects.Add(frameobject);
					}
					
					foreach (SCMLBoneRef reference in key.BoneReferences)
					{
						BoneTimeline timeline = (BoneTimeline) animation.Timelines[reference.TimelineID];
						BoneTimelineKey timelinekey = timeline.BoneTimelineKeys[reference.TimelineKeyID];
						
						FrameBone framebone = new FrameBone(timeline.ID);
						framebone.ParentID = reference.ParentID;
						framebone.Name = timeline.Name;
						framebone.Spin = timelinekey.Spin;
						framebone.LocalPosition = new Vector3(timelinekey.Bone.X, timelinekey.Bone.Y, 0);
						framebone.LocalScale = new Vector2(timelinekey.Bone.ScaleX, timelinekey.Bone.ScaleY);
						framebone.LocalAngle = timelinekey.Bone.Angle;
						
						
						animations[animations.Count - 1].getLastFrame().FrameBones.Add(framebone);
					}
					// Runs only after every bone of the frame is added, since it follows ParentID
					// indices into this frame's bone list.
					animations[animations.Count - 1].getLastFrame().initAbsScale();
					
				}
				
				//Add ending keyframe if there is not one and last frame is behind max time
				if (animations[animations.Count - 1].getLastFrame().Interval < animations[animations.Count - 1].Time)
				{
					// If the length is 1000 and the last key is at 800, a frame is appended at
					// 1000. It is a copy of frame 0 when looping, so playback returns to the start
					// pose, and otherwise a copy of the last frame, so the final pose holds.
					if (animations[animations.Count-1].Looping)
					{
						animations[animations.Count - 1].Frames.Add(animations[animations.Count - 1].Frames[0].Clone());
					}
					else
					{
						animations[animations.Count - 1].Frames.Add(animations[animations.Count - 1].getLastFrame().Clone());
					}
					animations[animations.Count - 1].getLastFrame().Interval = animations[animations.Count - 1].Time;
				}
			}
			
			return animations;
		}
		
		public List<Sprite> loadSprites(SCMLFolder folder)
		{
			List<Sprite> sprites = new List<Sprite>();
			
			foreach (SCMLFile file in folder.Files)
			{
				
	            	string filepath="Animation Sprites/" + folder.Name + "/" + file.Name;
	            	// Resources.Load looks the asset up at this path under a Resources folder. A
	            	// missing asset yields null, which is still added, so list positions keep
	            	// matching file indices.
	            	Sprite s = (Sprite) Resources.Load(filepath, typeof(Sprite));
					sprites.Add (s);
			}
			
			return sprites;
		}
		
		/// <summary>
		/// Returns the largest bone count in any single frame across all the given animations, or 0
		/// for an empty list. getObjectCount does the same for frame objects.
		/// </summary>
		public int getBoneCount (List<Anim> anim)
		{
			int max = 0;
			
			foreach (Anim a in anim)
			{
				foreach (AnimationFrame frame in a.Frames)
				{
					if (frame.FrameBones.Count > max)
						max = frame.FrameBones.Count;
				}
			}
			
			return max;
		}
		
		public int getObjectCount (List<Anim> anim)
		{
			int max = 0;
			
			foreach (Anim a in anim)
			{
				foreach (AnimationFrame frame in a.Frames)
				{
					if (frame.FrameObjects.Count > max)
						max = frame.FrameObjects.Count;
				}
			}
			
			return max;
		}
	}
	///////////////END ANIMATION MANAGER END/////////////////////
	
	////////////////START ANIMATION FRAME START///////////////////
	public class AnimationFrame
	{
	
		private float _interval;
		private List<FrameObject> _frameobjects;
		private List<FrameBone> _framebones;
		
		
		

		public AnimationFrame ()
		{
			_interval = 0;
			_frameobjects = new List<FrameObject>();
			_framebones = new List<FrameBone>();
			
		}
		
        	public float Interval
        	{
        	    	get {return _interval;}
			set {_interval = value;}
        	}
        
        	public List<FrameObject> FrameObjects
        	{
			get {return _frameobjects;}
			set {_frameobjects = value;}
        	}

        	public List<FrameBone> FrameBones
        	{
			get {return _framebones;}
			set {_framebones = value;}
        	}


        
		/// <summary>
		/// Throws if the frame has no objects.
		/// </summary>
		public FrameObject getLastObject()
		{
			return _frameobjects[_frameobjects.Count - 1];
		}
		
		/// <summary>
		/// Makes a deep copy: objects and bones are cloned one by one, so an appended closing frame
		/// shares none of them with the frame it copies.
		/// </summary>
		public AnimationFrame Clone()
		{
			AnimationFrame a = new AnimationFrame();
			a._interval = _interval;
			
			foreach (FrameObject o in _frameobjects)
			{
				a.FrameObjects.Add(o.Clone());
			}
			
			foreach (FrameBone o in _framebones)
			{
				a.FrameBones.Add(o.Clone());
			}
			
			return a;
        	}



        	/// <summary>
        	/// Multiplies each bone's local scale by those of all its ancestors, following ParentID
        	/// until a negative value marks the root. A bone scaled (2, 1) under a root scaled
        	/// (0.5, 3) ends with (1, 3).
        	/// </summary>
        	public void initAbsScale()
        	{
            		for (int i = 0; i < _framebones.Count; i++)
            		{
                		int p = _framebones[i].ParentID;
                		Vector2 abs = _framebones[i].LocalScale;
                
	                	while (p >= 0)
	                	{
	                    		abs = new Vector2(abs.x * _framebones[p].LocalScale.x, abs.y * _framebones[p].LocalScale.y);
	                    		p = _framebones[p].ParentID;
	                	}

	                	_framebones[i].AbsScale = abs;
	            }
	        }

	}
	////////////////END ANIMATION FRAME END///////////////////
	
	////////////////START ANIM START///////////////////
	public class Anim
	{
		private string _name;
		private bool _islooping;
		private float _length;
		
		private List<AnimationFrame> _frames;

		/// <summary>
		/// Looping starts false and is set by buildAnimations. time is the length that frame
		/// Intervals are measured against.
		/// </summary>
		public Anim (string name, float time)
		{
			_frames = new List<AnimationFrame>();
			
			_name = name;
			_islooping = false;
			_length = time;
		}
		

        	public List<AnimationFrame> Frames
		{
			get {return _frames;}
			set {_frames = value;}
		}
		
		public string Name
		{
			get {return _name;}
		}
		
		public bool Looping
		{
			get {return _islooping;}
			set {_islooping = value;}
		}
		
		public float Time
		{
			get {return _length;}
		}

		public AnimationFrame getLastFrame()
		{
			return _frames[_frames.Count -1];
		}
	}
}
	////////////////END ANIM END///////////////////
