/*
 * Parses an SCML animation XML document held in a Unity TextAsset into one SCMLAnimData in a
 * single forward pass. readDatas walks opening elements only and keeps a MyNode mode recording the
 * last section entered: folder, animation, mainline, or sprite or bone timeline. That mode decides
 * where file, key, ref, object and bone elements are attached. Each child is appended to the most
 * recently added parent (the last folder, the last animation, its last timeline or its last
 * mainline key), so a parent must come before its children in the document. Decimals are parsed
 * with a '.' separator through provider, and the getValueDef and getIDDef helpers supply defaults
 * for optional attributes.
 */
using System.Globalization;
using System.IO;
using System.Xml;
using UnityEngine;

namespace SCMLSystem
{
    public class SCMLReader
    {
        /// <summary>
        /// The decimal separator is fixed to '.' so a value such as "12.5" parses the same whatever
        /// the machine's current culture is; the constructor replaces this instance with the one
        /// from initNumberFormatInfo.
        /// </summary>
        public NumberFormatInfo provider = new NumberFormatInfo();

        public SCMLReader()
	    {
            provider = initNumberFormatInfo();
        }

        private NumberFormatInfo initNumberFormatInfo()
        {
            return new NumberFormatInfo { NumberDecimalSeparator = "."};
        }

        /// <summary>
        /// Builds the whole result in one pass and returns it. Each attach step indexes Count - 1
        /// of a list, so a child element with no parent yet (for example a mainline key before any
        /// animation) throws ArgumentOutOfRangeException instead of returning a partial result.
        /// </summary>
        public SCMLAnimData readDatas(TextAsset textAsset)
        {
            SCMLAnimData lScmlData = new SCMLAnimData();

            MemoryStream lStreamReader = new MemoryStream(textAsset.bytes);
	        XmlReader reader = XmlReader.Create(lStreamReader);
	        // The mode is set by the last section element seen. Closing tags never reset it, so it
	        // carries over until the next folder, animation, mainline or timeline element.
	        MyNode myNode = MyNode.NONE;
            while(reader.Read())
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        switch (reader.Name)
                        {
                            case "folder":
                                var id = System.Convert.ToInt16(reader.GetAttribute("id"));
                                var name = reader.GetAttribute("name");
                                var lFolder = new SCMLFolder();
                                lFolder.ID = id;
                                lFolder.Name = name;
                                lScmlData.Folders.Add(lFolder);
                                // FOLDER mode lets the file elements that follow attach to this
                                // folder.
                                myNode = MyNode.FOLDER;
                                break;

                            case "file":
                                // Files are recorded only in folder mode; once an animation
                                // element changes the mode, any later file element is ignored.
                                if (myNode == MyNode.FOLDER)
                                {
                                    var idFile = System.Convert.ToInt16(reader.GetAttribute("id"));
                                    var nameFile = reader.GetAttribute("name");
                                    //NOTE: Carefull file sizes are float in CodeAndWeb!!
                                    var height = (float) System.Convert.ToDouble(reader.GetAttribute("height"), provider);
                                    var width = (float) System.Convert.ToDouble(reader.GetAttribute("width"), provider);
                                    //IMPORTANT: Explanation about pivot choose
                                    //Please note that pivot will by definition (from CodeAndWeb) have a value only if 
                                    //      1 - file is an image (not a sound, cam, etc...)
                                    //      2 - the region is a pivot point
                                    //      => the file pivot is stored in the lScmlData, and in the end, if the pivot definition
                                    //      is missing in the object definition, we will take the value from the file.
                                    var pivotX = getValueDef(reader, "pivot_x", 0.0f);
                                    // A file with neither pivot attribute gets the pivot (0, 1);
                                    // this stored pair is what object elements without pivot
                                    // attributes fall back to.
                                    var pivotY = getValueDef(reader, "pivot_y", 1.0f);
                                    var lFile = new SCMLFile();
                                    lFile.ID = idFile;
                                    lFile.Name = nameFile;
                                    lFile.Height = height;
                                    lFile.Width = width;
                                    lFile.PivotX = pivotX;
                                    lFile.PivotY = pivotY;
                                    // Appends to the most recently added folder, which is the
                                    // enclosing one because files are only accepted in FOLDER
                                    // mode.
                                    lScmlData.Folders[lScmlData.Folders.Count - 1].Files.Add(lFile);
                                }
                                break;

                            case "animation":
                                var idAnim = System.Convert.ToInt16(reader.GetAttribute("id"));
                                var nameAnim = reader.GetAttribute("name");
                                // length is parsed as Int16, so a value above 32767 throws
                                // OverflowException; a missing attribute gives 0, because Convert
                                // returns zero for a null string.
                                var time = System.Convert.ToInt16(reader.GetAttribute("length"));
                                // looping is true when the attribute is absent; a present value
                                // must read as true or false in any letter case, or
                                // Convert.ToBoolean throws FormatException.
                                var looping = getValueDef(reader, "looping", true);

                                var lAnim = new SCMLAnim();
                                lAnim.ID = idAnim;
                                lAnim.Name = nameAnim;
                                lAnim.Time = time;
                                lAnim.Looping = looping;
                                lScmlData.Animations.Add(lAnim);
                                
                                // In ANIMATION mode, key, object and bone elements are ignored
                                // until a mainline or timeline element sets a more specific mode.
                                myNode = MyNode.ANIMATION;
                                break;

                            case "mainline":
                                // Mainline keys and the refs after them attach to the last
                                // animation added.
                                myNode = MyNode.MAINLINE;
                                break;

                            case "timeline":
                                var idTimeline = System.Convert.ToInt16(reader.GetAttribute("id"));
                                var nameTimeline = reader.GetAttribute("name");
                                var objType = reader.GetAttribute("object_type");
                                //Here we differentiate between timelines of type bone and the other timelines (sprite)
                                if (objType == "bone")
                                {
                                    var lBoneTimeline = new BoneTimeline();
                                    lBoneTimeline.ID = idTimeline;
                                    lBoneTimeline.Name = nameTimeline;
                                    // The key, object and bone cases below index the last entry of
                                    // BoneTimelines (or of SpriteTimelines for the else branch),
                                    // so they rely on addTimeline leaving this timeline there.
                                    lScmlData.Animations[lScmlData.Animations.Count - 1].addTimeline(lBoneTimeline);
                                    myNode = MyNode.BONETIMELINE;
                                }
                                else
                                {
                                    var lSpriteTimeline = new SpriteTimeline();
                                    lSpriteTimeline.ID = idTimeline;
                                    lSpriteTimeline.Name = nameTimeline;
                                    lScmlData.Animations[lScmlData.Animations.Count - 1].addTimeline(lSpriteTimeline);
                                    myNode = MyNode.SPRITETIMELINE;
                                }
                                
                                break;

                            case "key":
                                //Here we differentiate between keys in mainline, keys in spritetimeline and keys in bonetimeline
                                if(myNode == MyNode.MAINLINE){
                                    // Key times are whole numbers parsed as Int16 and stored in
                                    // the float Time field; a missing time reads as 0.
                                    var idMKey = System.Convert.ToInt16(reader.GetAttribute("id"));
                                    var time2 = System.Convert.ToInt16(reader.GetAttribute("time"));
                                    var lMKey = new SCMLMainlineKey();
                                    lMKey.ID = idMKey;
                                    lMKey.Time = time2;
                                    lScmlData.Animations[lScmlData.Animations.Count - 1].MainLine.MainlineKeys.Add(lMKey);
                                }
		                        else if(myNode == MyNode.SPRITETIMELINE)
                                {
                                    var idSpriteTimelineKey = System.Convert.ToInt16(reader.GetAttribute("id"));
                                    var time2 = System.Convert.ToInt16(reader.GetAttribute("time"));
                                    // spin defaults to 1 when absent; getIDDef keeps an explicit
                                    // value, so spin="0" stays 0 and spin="-1" stays -1.
                                    var spin = getIDDef(reader, "spin", 1);
                                    
                                    var lSTKey = new SpriteTimelineKey();
                                    lSTKey.ID = idSpriteTimelineKey;
                                    lSTKey.Time = time2;
                                    lSTKey.Spin = spin;
				                
				                    // Appends to the last sprite timeline of the last animation,
				                    // which is the timeline element that set SPRITETIMELINE.
				                    lScmlData.Animations[lScmlData.Animations.Count - 1].SpriteTimelines[lScmlData.Animations[lScmlData.Animations.Count - 1].SpriteTimelines.Count - 1].SpriteTimelineKeys.Add(lSTKey);
                                }
                                else if (myNode == MyNode.BONETIMELINE)
                                {
                                    var idBoneTimelineKey = System.Convert.ToInt16(reader.GetAttribute("id"));
                                    var time2 = System.Convert.ToInt16(reader.GetAttribute("time"));
                                    var spin = getIDDef(reader, "spin", 1);

                                    var lBTKey = new BoneTimelineKey();
                                    lBTKey.ID = idBoneTimelineKey;
                                    lBTKey.Time = time2;
                                    lBTKey.Spin = spin;

                                    // Appends to the last bone timeline of the last animation, the
                                    // one that set BONETIMELINE.
                                    lScmlData.Animations[lScmlData.Animations.Count - 1].BoneTimelines[lScmlData.Animations[lScmlData.Animations.Count - 1].BoneTimelines.Count - 1].BoneTimelineKeys.Add(lBTKey);
                                }
                                break;

                            case "object_ref":
                                if(myNode == MyNode.MAINLINE){
                                    var idObjectRef = System.Convert.ToInt16(reader.GetAttribute("id"));
                                    // A missing parent is stored as -1, while an explicit
                                    // parent="0" is kept as 0 because getIDDef does not replace
                                    // zero.
                                    var parent = getIDDef(reader, "parent", -1);
                                    var timeline = System.Convert.ToInt16(reader.GetAttribute("timeline"));
                                    var key = System.Convert.ToInt16(reader.GetAttribute("key"));
                                    // A missing z_index reads as 0 through Convert's null
                                    // handling.
                                    var zIndex = System.Convert.ToInt16(reader.GetAttribute("z_index"));
                                    
                                    var lObjectRef = new SCMLObjectRef();
                                    lObjectRef.ID = idObjectRef;
                                    lObjectRef.ParentID = parent;
                                    lObjectRef.TimelineID = timeline;
                                    lObjectRef.TimelineKeyID = key;
                                    lObjectRef.ZIndex = zIndex;

                                    // The ref attaches to the last mainline key added, so it must
                                    // come after its key element; with no key yet in this
                                    // animation's mainline the index is -1 and the call throws.
                                    lScmlData.Animations[lScmlData.Animations.Count - 1].MainLine.MainlineKeys[lScmlData.Animations[lScmlData.Animations.Count - 1].MainLine.MainlineKeys.Count - 1].ObjectReferences.Add(lObjectRef);
                                }
                                break;
                            
                            case "bone_ref":
                                if (myNode == MyNode.MAINLINE)
                                {
                                    var idBoneRef = System.Convert.ToInt16(reader.GetAttribute("id"));
                                    var parent = getIDDef(reader, "parent", -1);
                                    var timeline = System.Convert.ToInt16(reader.GetAttribute("timeline"));
                                    var key = System.Convert.ToInt16(reader.GetAttribute("key"));

                                    var lBoneRef = new SCMLBoneRef();
                                    lBoneRef.ID = idBoneRef;
                                    lBoneRef.ParentID = parent;
                                    lBoneRef.TimelineID = timeline;
                                    lBoneRef.TimelineKeyID = key;

                                    // Bone refs follow the same attachment rule as object refs but
                                    // carry no z_index.
                                    lScmlData.Animations[lScmlData.Animations.Count - 1].MainLine.MainlineKeys[lScmlData.Animations[lScmlData.Animations.Count - 1].MainLine.MainlineKeys.Count - 1].BoneReferences.Add(lBoneRef);
                                }
                                break;

                            case "object":
                                if (myNode == MyNode.SPRITETIMELINE)
                                {
                                    var folder = System.Convert.ToInt16(reader.GetAttribute("folder"));
                                    var file = System.Convert.ToInt16(reader.GetAttribute("file"));
                                    var x1 = (float) System.Convert.ToDouble(reader.GetAttribute("x"), provider);
                                    var y1 = (float) System.Convert.ToDouble(reader.GetAttribute("y"), provider);
                                    var pivotX = getValueDef(reader, "pivot_x", 0.0f);
                                    var pivotY = getValueDef(reader, "pivot_y", 1.0f);
                                    var scaleX = getValueDef(reader, "scale_x", 1.0f);
                                    var scaleY = getValueDef(reader, "scale_y", 1.0f);
                                    //"angle" is not required for <object> in the case of angle zero angle
                                    var theta = (float) System.Convert.ToDouble(reader.GetAttribute("angle"), provider);
                                    // Alpha defaults to 1.0 when a is absent.
                                    var a = getValueDef(reader, "a", 1.0f);

                                    var lObject = new SCMLObject();
                                    lObject.FolderID = folder;
                                    lObject.FileID = file;
                                    lObject.X = x1;
                                    lObject.Y = y1;
                                    //NOTE: IMPORTANT: Please read the explanation above to understand this piece of code
                                    if (isMissing(reader, "pivot_x") && isMissing(reader, "pivot_y"))
                                    {
                                        // Folders and Files are indexed by position using the
                                        // folder and file attributes. So folder id n must be the
                                        // n-th folder read and file id m the m-th file in it;
                                        // otherwise another file's pivot is taken or an index
                                        // exception is thrown.
                                        lObject.PivotX = lScmlData.Folders[folder].Files[file].PivotX;
                                        lObject.PivotY = lScmlData.Folders[folder].Files[file].PivotY;
                                    }
                                    else
                                    {
                                        // If only one pivot attribute is present, the other keeps
                                        // its default instead of the file's value: pivot_x="0.5"
                                        // alone gives (0.5, 1.0).
                                        lObject.PivotX = pivotX;
                                        lObject.PivotY = pivotY;
                                    }
                                    lObject.ScaleX = scaleX;
                                    lObject.ScaleY = scaleY;
                                    
                                    //NOTE : tested with spinner rotation N° 4, and Angle can be more than 360 
                                    // CHECK : Angle is defined relativily to spin status. Can be clockwise or not

                                    if (System.Math.Abs(theta) > 360)
                                    {
                                        // The float remainder keeps the sign of the dividend: 725
                                        // becomes 5 and -400 becomes -40. Exactly 360 or -360
                                        // stays unchanged because the test is strictly greater.
                                        theta %= 360;
                                    }
                                    
                                    lObject.Angle = theta;
                                    lObject.Alpha = a;

                                    // These are the indices of the enclosing animation, its
                                    // current sprite timeline and that timeline's latest key; the
                                    // object is assigned to that key's Object, so it must follow
                                    // its key element.
                                    var lAnimationIndex = lScmlData.Animations.Count - 1;
                                    var lTimeLineSPritesIndex = lScmlData.Animations[lAnimationIndex].SpriteTimelines.Count - 1;
                                    var lTimeLineSPriteKeysIndex = lScmlData.Animations[lAnimationIndex].SpriteTimelines[lTimeLineSPritesIndex].SpriteTimelineKeys.Count - 1;
                                    lScmlData.Animations[lAnimationIndex].SpriteTimelines[lTimeLineSPritesIndex].SpriteTimelineKeys[lTimeLineSPriteKeysIndex].Object = lObject;
                                }
                                break;

                            case "bone":
                                if (myNode == MyNode.BONETIMELINE)
                                {
                                    // Bones take no folder, file, pivot or alpha; a missing x, y
                                    // or angle reads as 0 and the scales default to 1.
                                    var x1 = (float) System.Convert.ToDouble(reader.GetAttribute("x"), provider);
                                    var y1 = (float) System.Convert.ToDouble(reader.GetAttribute("y"), provider);
                                    var scaleX = getValueDef(reader, "scale_x", 1.0f);
                                    var scaleY = getValueDef(reader, "scale_y", 1.0f);
                                    //"angle" is not required for <object> in the case of angle zero angle
                                    var theta = (float) System.Convert.ToDouble(reader.GetAttribute("angle"), provider);

                                    var lBone = new SCMLBone();
                                    lBone.X = x1;
                                    lBone.Y = y1;
                                    lBone.ScaleX = scaleX;
                                    lBone.ScaleY = scaleY;

                                    //NOTE : tested with spinner rotation N° 4, and Angle can be more than 360 
                                    // CHECK : Angle is defined relativily to spin status. Can be clockwise or not

                                    if (System.Math.Abs(theta) > 360)
                                    {
                                        // Same wrap as for objects: 450 becomes 90 and -370
                                        // becomes -10.
                                        theta %= 360;
                                    }

                                    lBone.Angle = theta;

                                    var lAnimationIndex = lScmlData.Animations.Count - 1;
                                    var lTimeLineBonesIndex = lScmlData.Animations[lAnimationIndex].BoneTimelines.Count - 1;
                                    var lTimeLineBoneKeysIndex = lScmlData.Animations[lAnimationIndex].BoneTimelines[lTimeLineBonesIndex].BoneTimelineKeys.Count - 1;
                                    // Assigned to the latest key of the latest bone timeline, so a
                                    // bone element must follow its key element.
                                    lScmlData.Animations[lAnimationIndex].BoneTimelines[lTimeLineBonesIndex].BoneTimelineKeys[lTimeLineBoneKeysIndex].Bone = lBone;
                                }
                                break;

                            default:
                            break;
                        }//switch on names
                    break;
                    // Nodes other than opening elements, such as end tags, text and whitespace,
                    // are skipped, which is why the mode outlives closing tags.
                    default:
                    break;
                }//switch on nodes
            }//while there is no closing node    

            return lScmlData;
        }



        /// <summary>
        /// Returns defaultValue only when the attribute is absent; a present value must be true or
        /// false in any letter case.
        /// </summary>
        private bool getValueDef(XmlReader reader, string attribute, bool defaultValue)
        {
            bool lResult = false;
            var value = reader.GetAttribute(attribute);
            lResult = value != null ? System.Convert.ToBoolean(value) : defaultValue;
            return lResult;
        }

        /// <summary>
        /// Parses with provider so "0.5" is read with a '.' separator; an absent attribute yields
        /// defaultValue, while an empty one throws FormatException.
        /// </summary>
        private float getValueDef(XmlReader reader, string attribute, float defaultValue)
	    {
            float lResult = 0;
            var value = reader.GetAttribute(attribute);
            lResult = value != null ? (float) System.Convert.ToDouble(value, provider) : defaultValue;
            return lResult;
	}

    /// <summary>
    /// Also replaces a parsed 0 with defaultValue: with a default of 5, "0" and a missing attribute
    /// both give 5, while "3" gives 3.
    /// </summary>
    private int getValueDef(XmlReader reader, string attribute, int defaultValue)
    {
        int lResult = 0;
        var value = reader.GetAttribute(attribute);
        lResult = value != null ? System.Convert.ToInt32(value) : defaultValue;
        if (lResult == 0)
        {
            lResult = defaultValue;
        }
        return lResult;
    }

    /// <summary>
    /// Like the int getValueDef but keeps zero, so a present "0" stays 0; the reader uses it for
    /// spin and parent.
    /// </summary>
    private int getIDDef(XmlReader reader, string attribute, int defaultValue)
    {
        int lResult = 0;
        var value = reader.GetAttribute(attribute);
        lResult = value != null ? System.Convert.ToInt32(value) : defaultValue;
        return lResult;
    }
	
    /// <summary>
    /// True only when the attribute is absent; an empty value counts as present.
    /// </summary>
    private bool isMissing(XmlReader reader, string attribute)
    {
        bool lResult = true;
        var value = reader.GetAttribute(attribute);
        lResult = value != null ? false : true;
        return lResult;
    }
    
    
    /// <summary>
    /// The section the reader last entered; folder, animation, mainline and timeline elements set
    /// it, and it is checked before file, key, ref, object and bone elements are attached.
    /// </summary>
    private enum MyNode { NONE, FOLDER, ANIMATION, MAINLINE, SPRITETIMELINE, BONETIMELINE, TIMELINEKEY }
    }
}
