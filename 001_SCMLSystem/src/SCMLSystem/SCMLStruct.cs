using System.Collections.Generic;
using UnityEngine;

/***************************************************************
 * These classes parallel the metadata structures from the SCML
 * file type.
 * ************************************************************
 */
 
namespace SCMLSystem
{
	//***************************************************************
	//SCML Data Structure Map
	//===============================================================
	//SCMLAnimationData
	//|- SCMLFolder
	//	|- SCMFile
	//|- SCMLAnim
	//	|_SCMLMainline
	//	|	|- SCMLMainline.Key
	//	|		|- SCMLBone
	//	|		|- SCMLObject
	//	|
	//	|_SCMLTimeline [List]
	//		|- SCMLKey [List]
	//			|- SCMLBone
	//			|- SCMLObject
	//
	//***************************************************************
	
	//the whole ball o' wax
	//read from the XML file
	public class SCMLAnim
	{
		public int ID;
		public string Name;
		public float Time;
		public bool Looping;
		
		public SCMLMainline MainLine = new SCMLMainline();
		public List<Timeline> Timelines = new List<Timeline>();

		public List<SpriteTimeline> SpriteTimelines = new List<SpriteTimeline>();
		public List<BoneTimeline> BoneTimelines = new List<BoneTimeline>();
		
		/// <summary>
		/// Keeps every timeline in Timelines and also files it by its type; a timeline of any other
		/// type is only in the general list.
		/// </summary>
		public void addTimeline(Timeline timeline)
		{
			Timelines.Add(timeline);
			if(timeline is SpriteTimeline)
			{
				SpriteTimelines.Add((SpriteTimeline)timeline);
			}
			else if(timeline is BoneTimeline)
			{
				BoneTimelines.Add((BoneTimeline)timeline);
			}
		}

	}

	//course of animations in scml
    public class SCMLAnimData
    {
        public List<SCMLFolder> Folders = new List<SCMLFolder>();
        public List<SCMLAnim> Animations = new List<SCMLAnim>();
    }


    //a collection of files (sprites, little bits of animation) a.k.a "folders" in SCML file
    public class SCMLFolder
    {
        public int ID;
        public string Name;
        public List<SCMLFile> Files = new List<SCMLFile>();
    }


    //an individual "file" (sprite, little bit of animation parts)
    public class SCMLFile
    {
        public int ID;
        public string Name;
		public float Height;
		public float Width;
		public float PivotX;
		public float PivotY;
    }

	/// <summary>
	/// A timeline key: Time is its position in the animation, and Spin is the turning direction
	/// used when tweening toward the next key.
	/// </summary>
	public class SpriteTimelineKey
	{
		public int ID;
		public float Time;
		public int Spin;
		public SCMLObject Object = new SCMLObject();
	}
	
	public class BoneTimelineKey
	{
		public int ID;
		public float Time;
		public int Spin;
		public SCMLBone Bone = new SCMLBone();
	}
}
