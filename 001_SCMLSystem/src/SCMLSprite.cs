/*
 * Plays skeletal sprite animations read from an SCML text asset: Awake parses it with SCMLReader,
 * builds the animation list with AnimationManager, maps each folder and file entry to an index in
 * SpriteList, and starts animation 0 or the one named by AnimName. Bones and Objects are scene
 * transforms matched by index to each frame's bones and objects; initParent rebuilds their
 * hierarchy and applySprites sets each object's sprite and visibility. Update advances a clock in
 * the file's time units, switches keys when it passes a checkpoint, interpolates between the
 * selected and next key into a working frame, and writes that frame onto the transforms. A
 * negative speed plays keys backwards.
 */
using UnityEngine;
using SCMLSystem;
using System;
using System.IO;
using System.Collections.Generic;

public class SCMLSprite : MonoBehaviour
/**
    This class is used to control SCML animation.
    to use it, simply attach this script to empty object.
    and then assign scml and list of sprite on their slot.
    for scripting API, check IsReady before using it, to ensure all sources are already assigned.
**/
{
    public TextAsset SCMLSource;                    //scml asset
    /// <summary>
    /// Every position and origin from the file is divided by this before being written to a
    /// transform.
    /// </summary>
    public float UnitPixel;                         //pixel per unit
    public bool FlipX;                              //flip horizontal
    public bool FlipY;                              //flip vertical
    /// <summary>
    /// Only read in Awake through setSpeed; later changes need a setSpeed call. A negative value
    /// plays keys in reverse.
    /// </summary>
    public float Speed;                             //speed of animation to be played, the lower the slower
    /// <summary>
    /// When set, Awake plays the animation of this name; each playAnimation call overwrites it with
    /// the name of the animation it starts.
    /// </summary>
    public string AnimName;

    [HideInInspector]
    public bool IsReady;                            //indicator to determine this machine ready to be use as API

    public List<Sprite> SpriteList;                 //sprites referenced by the scml files
    /// <summary>
    /// Indexed like each frame's FrameBones; initParent indexes the first frame's bones by this
    /// list, so it can't hold more entries than that frame has bones.
    /// </summary>
    public List<Transform> Bones;
    /// <summary>
    /// Entry i matches FrameObjects[i] and needs a child at index 0 with a SpriteRenderer, which
    /// receives the sprite and the origin offset.
    /// </summary>
    public List<Transform> Objects;

    /// <summary>
    /// For each SCML folder, the SpriteList indices of its files in file order, filled by
    /// initSprite and read by getSprite.
    /// </summary>
    private List<List<int>> _sprites;
    private SCMLAnimData _data;
    private bool _isanimating;
    private bool _islooping;
    private List<Anim> _animations;
    /// <summary>
    /// The key being left (_selectedanim, _selectedframe) and the key being approached (_nextanim,
    /// _nextframe); tween interpolates from the first to the second.
    /// </summary>
    private int _selectedframe;
    private int _nextframe;
    private int _selectedanim;
    private int _nextanim;
    /// <summary>
    /// Clock in the file's time units since the animation started or last wrapped.
    /// </summary>
    private float _currentinterval;
    /// <summary>
    /// Clock value at which the next key is reached, set by setCheckPoint.
    /// </summary>
    private float _checkpoint;
    /// <summary>
    /// Working frame built by prepareFrame from the selected key's Clone(); tween writes
    /// interpolated values into it and drawFrameObject reads it.
    /// </summary>
    private AnimationFrame _currentframe;
    private float _speed;
    /// <summary>
    /// +1 forward or -1 backward, taken from the sign passed to setSpeed.
    /// </summary>
    private int _framedir;
    /// <summary>
    /// Told when a non-looping animation ends; only the listener overloads of playAnimation set it,
    /// the others clear it.
    /// </summary>
    private ISCMLListener _listener;

    void Awake () {
        IsReady = false;
        _isanimating = false;
        _animations = new List<Anim>();

        SCMLReader reader = new SCMLReader();
        _data = reader.readDatas(SCMLSource);

        AnimationManager manager = new AnimationManager();
        _animations = manager.buildAnimations(_data);

        // Needs _data, so it must follow readDatas.
        initSprite();

        _selectedanim = 0;
        _nextanim = 0;
        _selectedframe = 0;
        _nextframe = 1;
        // Clones key 0 into the working frame and picks key 1 as next, or key 0 again when the
        // animation has a single frame.
        prepareFrame();

        _islooping = _animations[_selectedanim].Looping;
        _currentinterval = 0f;
        // The first key switch comes when the clock reaches the next key's Interval, e.g. after
        // 200 clock units for a key at 200.
        _checkpoint = _animations[_nextanim].Frames[_nextframe].Interval;
        _framedir = 1;
        _speed = 1000f;
        _listener = null;

        // Sets up parents and sprites for animation 0; a non-empty AnimName below replaces this
        // setup.
        initParent();
        applySprites();
        setSpeed(Speed);

        if(AnimName != string.Empty){
            playAnimation(AnimName);
        }

        IsReady = true;
    }

    void Start () {
    }

    void Update () {
        // Reapplied every frame so a FlipX or FlipY change shows at once, even while not
        // animating.
        checkFlip();

        if(_isanimating){
            // Reaching the checkpoint means the next key has been reached, so it becomes the
            // selected key.
            if(_currentinterval >= _checkpoint){
                _selectedanim = _nextanim;
                _selectedframe = _nextframe;

                // Past the animation's total Time: a looping animation at its last frame (forward)
                // or frame 0 (backward) wraps to the other end and restarts the clock; a
                // non-looping one stops and notifies the listener.
                if(_currentinterval >= _animations[_selectedanim].Time){
                    if(_islooping){
                        if(_framedir > 0 && _selectedframe >= _animations[_selectedanim].Frames.Count - 1){
                            _selectedframe = 0;
                            _currentinterval = 0f;
                        }else if(_framedir < 0 && _selectedframe <= 0){
                            _selectedframe = _animations[_selectedanim].Frames.Count - 1;
                            _currentinterval = 0f;
                        }
                        _isanimating = true;
                    }else{
                        _isanimating = false;
                        if(_listener != null){
                            _listener.onAnimationEnd(this);
                        }
                    }
                }

                // After a stop the working frame keeps its last pose and Update does nothing more
                // until a play call.
                if(_isanimating){
                    prepareFrame();
                    setCheckPoint();
                }

                // Hierarchy and sprites are refreshed only on key switches; the transforms are
                // rewritten every frame below.
                initParent();
                applySprites();
            }

            // _speed is in the file's milliseconds per second, so Speed 1000 plays the file's
            // timing in real time and 500 plays at half speed.
            _currentinterval += Time.deltaTime * _speed;

            // Skipped when next and selected are the same key, as in a one-frame animation, where
            // start and end times would be equal.
            if(_selectedanim != _nextanim || _selectedframe != _nextframe){
                tween(_currentinterval);
            }

            // Writes the working frame every frame, whether or not it was interpolated.
            drawFrameObject();
        }
    }

    /// <summary>
    /// Forces the sign of the X and Y scale from the flags while keeping their magnitudes, e.g.
    /// scale (2, 3) with FlipX gives (-2, 3) and clearing it gives (2, 3) again.
    /// </summary>
    private void checkFlip(){
        Vector3 scale = transform.localScale;
        if(FlipX){
            transform.localScale = new Vector3(Mathf.Abs(scale.x) * -1f, scale.y, scale.z);
        }else{
            transform.localScale = new Vector3(Mathf.Abs(scale.x), scale.y, scale.z);
        }

        scale = transform.localScale;
        if(FlipY){
            transform.localScale = new Vector3(scale.x, Mathf.Abs(scale.y) * -1f, scale.z);
        }else{
            transform.localScale = new Vector3(scale.x, Mathf.Abs(scale.y), scale.z);
        }
    }

    /// <summary>
    /// Backward, the clock still counts up, so key times are mirrored against the animation's Time,
    /// e.g. with Time 1000 and a next key at 300 the checkpoint is 700.
    /// </summary>
    private void setCheckPoint(){
        if(_framedir < 0){
            _checkpoint = _animations[_nextanim].Time - _animations[_nextanim].Frames[_nextframe].Interval;
        }else{
            _checkpoint = _animations[_nextanim].Frames[_nextframe].Interval;
        }
    }

    /// <summary>
    /// Linearly interpolates every bone and object of the working frame between the selected and
    /// next keys at currentTime. Start time comes from the working frame and end time from the next
    /// key, both mirrored against Time when going backward. The two keys are read by the same
    /// index, so they must list the same bones and objects in the same order.
    /// </summary>
    private void tween(float currentTime){
        float startTime = 0f;
        float endTime = 0f;

        AnimationFrame selected = _animations[_selectedanim].Frames[_selectedframe];
        AnimationFrame next = _animations[_nextanim].Frames[_nextframe];

        if(_framedir < 0){
            endTime = _animations[_selectedanim].Time - next.Interval;
            startTime = _animations[_selectedanim].Time - _currentframe.Interval;
        }else{
            startTime = _currentframe.Interval;
            endTime = next.Interval;
        }

        for(int i = 0; i < _currentframe.FrameBones.Count; i++){
            var current = _currentframe.FrameBones[i];
            var from = selected.FrameBones[i];
            var to = next.FrameBones[i];

            // Forward, the working key's spin picks the turn direction: with spin 1, a target
            // below the current angle gets 360 added, e.g. 350 to 10 tweens 350 to 370; spin -1
            // subtracts 360 from a higher target; spin 0 leaves the selected key's angle. Backward
            // uses the next key's spin with the offsets reversed.
            if(_framedir > 0){
                if(current.Spin == 0){
                    current.LocalAngle = current.LocalAngle;
                }else if(current.Spin == 1 && to.LocalAngle - current.LocalAngle < 0f){
                    current.LocalAngle = getTweenValue(currentTime, startTime, endTime, from.LocalAngle, to.LocalAngle + 360f);
                }else if(current.Spin == -1 && to.LocalAngle - current.LocalAngle > 0f){
                    current.LocalAngle = getTweenValue(currentTime, startTime, endTime, from.LocalAngle, to.LocalAngle - 360f);
                }else{
                    current.LocalAngle = getTweenValue(currentTime, startTime, endTime, from.LocalAngle, to.LocalAngle);
                }
            }else if(to.Spin == 1 && current.LocalAngle - to.LocalAngle < 0f){
                current.LocalAngle = getTweenValue(currentTime, startTime, endTime, from.LocalAngle, to.LocalAngle - 360f);
            }else if(to.Spin == -1 && current.LocalAngle - to.LocalAngle > 0f){
                current.LocalAngle = getTweenValue(currentTime, startTime, endTime, from.LocalAngle, to.LocalAngle + 360f);
            }else{
                current.LocalAngle = getTweenValue(currentTime, startTime, endTime, from.LocalAngle, to.LocalAngle);
            }

            current.LocalPosition = getTweenValue3(currentTime, startTime, endTime, from.LocalPosition, to.LocalPosition);
            current.LocalScale = getTweenValue(currentTime, startTime, endTime, from.LocalScale, to.LocalScale);
            current.AbsScale = getTweenValue(currentTime, startTime, endTime, from.AbsScale, to.AbsScale);
        }

        for(int i = 0; i < _currentframe.FrameObjects.Count; i++){
            FrameObject current = _currentframe.FrameObjects[i];
            FrameObject from = selected.FrameObjects[i];
            FrameObject to = next.FrameObjects[i];

            if(_framedir > 0){
                if(current.Spin == 0){
                    current.LocalAngle = current.LocalAngle;
                }else if(current.Spin == 1 && to.LocalAngle - current.LocalAngle < 0f){
                    current.LocalAngle = getTweenValue(currentTime, startTime, endTime, from.LocalAngle, to.LocalAngle + 360f);
                }else if(current.Spin == -1 && to.LocalAngle - current.LocalAngle > 0f){
                    current.LocalAngle = getTweenValue(currentTime, startTime, endTime, from.LocalAngle, to.LocalAngle - 360f);
                }else{
                    current.LocalAngle = getTweenValue(currentTime, startTime, endTime, from.LocalAngle, to.LocalAngle);
                }
            }else if(to.Spin == 1 && current.LocalAngle - to.LocalAngle < 0f){
                current.LocalAngle = getTweenValue(currentTime, startTime, endTime, from.LocalAngle, to.LocalAngle - 360f);
            }else if(to.Spin == -1 && current.LocalAngle - to.LocalAngle > 0f){
                current.LocalAngle = getTweenValue(currentTime, startTime, endTime, from.LocalAngle, to.LocalAngle + 360f);
            }else{
                current.LocalAngle = getTweenValue(currentTime, startTime, endTime, from.LocalAngle, to.LocalAngle);
            }

            current.LocalPosition = getTweenValue3(currentTime, startTime, endTime, from.LocalPosition, to.LocalPosition);
            current.LocalScale = getTweenValue(currentTime, startTime, endTime, from.LocalScale, to.LocalScale);
            // Tweened as Vector2, so the origin's z becomes 0.
            current.Origin = (Vector3)getTweenValue(currentTime, startTime, endTime, (Vector2)from.Origin, (Vector2)to.Origin);
            // drawFrameObject does not read Alpha; visibility only changes in applySprites from
            // key values.
            current.Alpha = getTweenValue(currentTime, startTime, endTime, from.Alpha, to.Alpha);
        }
    }

    /// <summary>
    /// Linear interpolation without clamping, e.g. time 300 between a key at 200 (value 10) and one
    /// at 400 (value 30) gives 10 + 20 * 100 / 200 = 20.
    /// </summary>
    private float getTweenValue(float currentTime, float currentFrameTime, float nextFrameTime, float currentFrameValue, float nextFrameValue){
        float result = currentFrameValue + (nextFrameValue - currentFrameValue) * (currentTime - currentFrameTime) / (nextFrameTime - currentFrameTime);
        return result;
    }

    /// <summary>
    /// Same interpolation applied to each component of a Vector2.
    /// </summary>
    private Vector2 getTweenValue(float currentTime, float currentFrameTime, float nextFrameTime, Vector2 currentFrameValue, Vector2 nextFrameValue){
        Vector2 result = currentFrameValue + (nextFrameValue - currentFrameValue) * (currentTime - currentFrameTime) / (nextFrameTime - currentFrameTime);
        return result;
    }

    private Vector3 getTweenValue3(float currentTime, float currentFrameTime, float nextFrameTime, Vector3 currentFrameValue, Vector3 nextFrameValue){
        Vector3 result = currentFrameValue + (nextFrameValue - currentFrameValue) * (currentTime - currentFrameTime) / (nextFrameTime - currentFrameTime);
        return result;
    }

    /// <summary>
    /// The next key is the neighbour in the play direction within the same animation; with one
    /// frame it is the selected key itself.
    /// </summary>
    private void prepareFrame(){
        _currentframe = _animations[_selectedanim].Frames[_selectedframe].Clone();
        _nextanim = _selectedanim;
        if(_animations[_selectedanim].Frames.Count > 1){
            _nextframe = _selectedframe + _framedir;
        }else{
            _nextframe = _selectedframe;
        }
    }

    /// <summary>
    /// Positions in pixels are divided by UnitPixel and angles become Z rotations. A child bone's
    /// offset is multiplied by its parent's LocalScale, and a bone-parented object's scale and
    /// offset by the parent's AbsScale.
    /// </summary>
    private void drawFrameObject(){
        for(int i = 0; i < _currentframe.FrameBones.Count; i++){
            var bone = _currentframe.FrameBones[i];
            Vector3 position = Vector3.zero;
            float angle = bone.LocalAngle;
            position.x += bone.LocalPosition.x;
            position.y += bone.LocalPosition.y;
            position.z += bone.LocalPosition.z;

            if(bone.ParentID >= 0){
                var parent = _currentframe.FrameBones[bone.ParentID];
                Bones[i].localPosition = new Vector3(position.x * parent.LocalScale.x, position.y * parent.LocalScale.y, position.z) / UnitPixel;
            }else{
                Bones[i].localPosition = new Vector3(position.x, position.y, position.z) / UnitPixel;
                // Only root bones have their scale set here; child bone scales are never written.
                Bones[i].localScale = new Vector3(1f, 1f, 1f);
            }

            Bones[i].localEulerAngles = new Vector3(0f, 0f, angle);
        }

        for(int i = 0; i < _currentframe.FrameObjects.Count; i++){
            FrameObject obj = _currentframe.FrameObjects[i];

            if(obj.ParentID >= 0){
                var parent = _currentframe.FrameBones[obj.ParentID];
                Objects[i].localScale = new Vector3(obj.LocalScale.x * parent.AbsScale.x, obj.LocalScale.y * parent.AbsScale.y, 1f);

                Vector3 position = Vector3.zero;
                position.x += obj.LocalPosition.x * parent.AbsScale.x;
                position.y += obj.LocalPosition.y * parent.AbsScale.y;
                position.z += obj.LocalPosition.z;
                Objects[i].localPosition = new Vector3(position.x, position.y, position.z) / UnitPixel;

                Vector3 origin = new Vector3(obj.Origin.x, obj.Origin.y, 0f);
                // The sprite child is offset by the negative origin so the object pivots on its
                // origin, e.g. origin (16, 8) with UnitPixel 32 puts the child at (-0.5, -0.25).
                Objects[i].GetChild(0).localPosition = origin * -1f / UnitPixel;

                float angle = obj.LocalAngle;
                // Uses the parent bone's world angles, so the bone loop above must run first.
                Vector3 parentAngles = Bones[obj.ParentID].eulerAngles;
                Objects[i].eulerAngles = new Vector3(parentAngles.x, parentAngles.y, parentAngles.z + angle);
            }else{
                Objects[i].localScale = new Vector3(obj.LocalScale.x, obj.LocalScale.y, 1f);
                float angle = obj.LocalAngle;

                Vector3 position = Vector3.zero;
                position.x += obj.LocalPosition.x;
                position.y += obj.LocalPosition.y;
                position.z += obj.LocalPosition.z;

                Vector3 origin = new Vector3(obj.Origin.x, obj.Origin.y, 0f);
                Objects[i].GetChild(0).localPosition = origin * -1f / UnitPixel;
                Objects[i].localPosition = new Vector3(position.x, position.y, position.z) / UnitPixel;

                // Root objects rotate relative to this object's world rotation.
                Vector3 rootAngles = transform.eulerAngles;
                Objects[i].eulerAngles = new Vector3(rootAngles.x, rootAngles.y, rootAngles.z + angle);
            }
        }
    }

    /// <summary>
    /// Reparents each bone and object from the selected animation's first frame: a negative
    /// ParentID means this object, otherwise the bone at that index. Setting a parent keeps world
    /// placement, so drawFrameObject then rewrites the local values.
    /// </summary>
    public void initParent(){
        AnimationFrame firstFrame = _animations[_selectedanim].Frames[0];

        for(int i = 0; i < Bones.Count; i++){
            if(firstFrame.FrameBones[i].ParentID < 0){
                Bones[i].parent = transform;
            }else{
                Bones[i].parent = Bones[firstFrame.FrameBones[i].ParentID];
            }
        }

        for(int i = 0; i < Objects.Count; i++){
            if(firstFrame.FrameObjects[i].ParentID < 0){
                Objects[i].parent = transform;
            }else{
                Objects[i].parent = Bones[firstFrame.FrameObjects[i].ParentID];
            }
        }

        drawFrameObject();
    }

    /// <summary>
    /// Reads the selected key itself, not the working frame, so sprite swaps and hiding happen only
    /// on key changes and play calls.
    /// </summary>
    public void applySprites(){
        AnimationFrame frame = _animations[_selectedanim].Frames[_selectedframe];
        for(int i = 0; i < frame.FrameObjects.Count; i++){
            FrameObject obj = frame.FrameObjects[i];
            Objects[i].GetChild(0).GetComponent<SpriteRenderer>().sprite = getSprite(obj.FolderID, obj.FileID);
            // Hidden at zero alpha and shown again at a key with alpha.
            if(obj.Alpha <= 0f){
                Objects[i].GetChild(0).renderer.enabled = false;
            }else{
                Objects[i].GetChild(0).renderer.enabled = true;
            }
        }
    }

    /// <summary>
    /// Matches each SCML file's name, without folder or extension, against SpriteList names, taking
    /// the first match; e.g. a file "arm/hand.png" matches a sprite named "hand". Runs once in
    /// Awake, so SpriteList must be filled before then.
    /// </summary>
    public void initSprite(){
        _sprites = new List<List<int>>();
        foreach(SCMLFolder folder in _data.Folders){
            _sprites.Add(new List<int>());
            foreach(SCMLFile file in folder.Files){
                string fileName = Path.GetFileNameWithoutExtension(file.Name);
                for(int i = 0; i < SpriteList.Count; i++){
                    if(fileName == SpriteList[i].name){
                        _sprites[_sprites.Count - 1].Add(i);
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// The file ID indexes the folder's list in _sprites, which holds the position in SpriteList.
    /// </summary>
    private Sprite getSprite(int folderID, int fileID){
        return SpriteList[_sprites[folderID][fileID]];
    }

    /// <summary>
    /// Flattens the nested lists in order into a new SpriteList; _sprites still holds indices from
    /// the last initSprite, so the new list is read through those indices unless initSprite runs
    /// again.
    /// </summary>
    public void setSprite(List<List<Sprite>> sources){
        SpriteList = new List<Sprite>();
        foreach(List<Sprite> source in sources){
            foreach(Sprite sprite in source){
                SpriteList.Add(sprite);
            }
        }
    }

    /// <summary>
    /// Replaces sprites in place only when the counts match, otherwise does nothing. Sprite i takes
    /// slot i, so existing indices in _sprites still apply; the change shows at the next
    /// applySprites.
    /// </summary>
    public void swapSprite(List<Sprite> Sprites){
        if(Sprites.Count == SpriteList.Count){
            for(int i = 0; i < SpriteList.Count; i++){
                SpriteList[i] = Sprites[i];
            }
        }
    }

    /// <summary>
    /// Starts from the first frame, or the last when playing backward, with the clock at 0 and the
    /// animation's own Looping flag, and clears any listener. A bad index is caught, printed, and
    /// stops animating.
    /// </summary>
    public void playAnimation(int index){
        try{
            _listener = null;
            _selectedanim = index;
            if(_framedir < 0){
                _selectedframe = _animations[_selectedanim].Frames.Count - 1;
            }else{
                _selectedframe = 0;
            }
            prepareFrame();
            _currentinterval = 0f;
            setCheckPoint();
            _isanimating = true;
            _islooping = _animations[_selectedanim].Looping;
            initParent();
            applySprites();
            AnimName = _animations[_selectedanim].Name;
        }catch(Exception e){
            print("" + e);
            _isanimating = false;
        }
    }

    /// <summary>
    /// Like the index overload but takes the first animation with that exact name; an unknown name
    /// only prints a message and clears the listener, leaving the current animation playing.
    /// </summary>
    public void playAnimation(string name){
        try{
            _listener = null;
            bool found = false;
            for(int i = 0; i < _animations.Count; i++){
                if(_animations[i].Name == name){
                    _selectedanim = i;
                    if(_framedir < 0){
                        _selectedframe = _animations[_selectedanim].Frames.Count - 1;
                    }else{
                        _selectedframe = 0;
                    }
                    _currentinterval = 0f;
                    prepareFrame();
                    setCheckPoint();
                    found = true;
                    break;
                }
            }

            if(found){
                _isanimating = true;
                _islooping = _animations[_selectedanim].Looping;
                initParent();
                applySprites();
                AnimName = _animations[_selectedanim].Name;
            }else{
                print("Animation not founded, retype it correctly");
            }
        }catch(Exception e){
            print("" + e);
            _isanimating = false;
        }
    }

    /// <summary>
    /// Plays once whatever the animation's Looping flag says, and Update calls
    /// listener.onAnimationEnd when it passes the end.
    /// </summary>
    public void playAnimation(int index, ISCMLListener listener){
        try{
            _listener = listener;
            _selectedanim = index;
            if(_framedir < 0){
                _selectedframe = _animations[_selectedanim].Frames.Count - 1;
            }else{
                _selectedframe = 0;
            }
            prepareFrame();
            _currentinterval = 0f;
            setCheckPoint();
            _isanimating = true;
            _islooping = false;
            initParent();
            applySprites();
            AnimName = _animations[_selectedanim].Name;
        }catch(Exception e){
            print("" + e);
            _isanimating = false;
        }
    }

    /// <summary>
    /// Name lookup as in the name overload, with the play-once listener behaviour of the index
    /// overload.
    /// </summary>
    public void playAnimation(string name, ISCMLListener listener){
        try{
            _listener = listener;
            bool found = false;
            for(int i = 0; i < _animations.Count; i++){
                if(_animations[i].Name == name){
                    _selectedanim = i;
                    if(_framedir < 0){
                        _selectedframe = _animations[_selectedanim].Frames.Count - 1;
                    }else{
                        _selectedframe = 0;
                    }
                    _currentinterval = 0f;
                    prepareFrame();
                    setCheckPoint();
                    found = true;
                    break;
                }
            }

            if(found){
                _isanimating = true;
                _islooping = false;
                initParent();
                applySprites();
                AnimName = _animations[_selectedanim].Name;
            }else{
                print("Animation not founded, retype it correctly");
            }
        }catch(Exception e){
            print("" + e);
            _isanimating = false;
        }
    }

    /// <summary>
    /// Write-only switch for every object's sprite child; applySprites resets each one from key
    /// alpha at the next key change or play call.
    /// </summary>
    public bool IsRendered{
        set{
            foreach(Transform obj in Objects){
                obj.GetChild(0).renderer.enabled = value;
            }
        }
    }

    /// <summary>
    /// Update reads it only when the clock passes the animation's end, and every play call
    /// overwrites it.
    /// </summary>
    public bool IsLooping{
        get{
            return _islooping;
        }
        set{
            _islooping = value;
        }
    }

    /// <summary>
    /// The magnitude sets the clock rate and the sign sets direction, e.g. -500 plays backward at
    /// half speed; zero stops the clock.
    /// </summary>
    public void setSpeed(float speed){
        _speed = Mathf.Abs(speed);
        if(speed < 0f){
            _framedir = -1;
        }else{
            _framedir = 1;
        }
    }
}
