/*
 * Plain data holders filled by the reader. SCMLObject and SCMLBone hold one timeline key's
 * transform. SCMLObjectRef and SCMLBoneRef link a mainline key to a timeline key through timeline
 * and key IDs, and carry a parent ID and, for objects, a z order.
 */
namespace SCMLSystem
{
    public class SCMLObject
    {
        public int FolderID;
        public int FileID;
        public float X;
        public float Y;
        public float PivotX;
        public float PivotY;
        public float ScaleX;
        public float ScaleY;
        public float Angle;
        public float Alpha;
    }

    public class SCMLObjectRef
    {
        public int ID;
        public int TimelineID;
        public int TimelineKeyID;
        public int ParentID;
        public int ZIndex;
    }

    public class SCMLBone
    {
        public float X;
        public float Y;
        public float ScaleX;
        public float ScaleY;
        public float Angle;
    }

    public class SCMLBoneRef
    {
        public int ID;
        public int TimelineID;
        public int TimelineKeyID;
        public int ParentID;
    }
}
