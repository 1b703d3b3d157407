/*
 * Wraps the Spine SkeletonAnimation component on the element's root and passes its settings, skin,
 * flips and animation calls through to it. The constructor subscribes to four animation-state
 * events. dispose unsubscribes them before the base dispose and then drops its references, so the
 * element must not be used afterwards. Track start and end events keep a per-track map of the
 * current TrackEntry, which subclasses read through _getCurrentTrackEntry. Animations are named by
 * SPINE_ANIM values, which ConstantsLocalization.getSpineAnimationString converts to Spine names.
 */
using System.Collections.Generic;
using UnityEngine;
using Spine;
using Spine.Unity;


public class SpineAnimatedElement : Element
{
	public delegate void AnimationListenerDelegate();
	public AnimationListenerDelegate eventDelegate;

	private const int _UPDATES_TO_PRIME_ANIM = 2;


	//############ Class members
	protected Animator _animator;
	private AnimationListener _animListener;
	protected SkeletonAnimation _skeletonAnimation;
	protected SkeletonUtility _skeletonUtility;
	/// <summary>
	/// Filled only by the start and end handlers. A started track maps to its entry, and an ended
	/// track keeps its key with a null value.
	/// </summary>
	private Dictionary<int, TrackEntry> _trackEntries;//Store animation TrackEntry for access
	//############ Class constructor
	public SpineAnimatedElement(ASSET asset = ASSET.NONE, string id = "SpineAnimatedElement", 
		float x = 0, float y = 0, float z = 0, 
		float rotX = 0, float rotY = 0, float rotZ = 0,
		float scale = 1f, float scaleX = 0, float scaleY = 0, float scaleZ = 0): 
	base(asset, id, x, y, z, rotX, rotY, rotZ, scale, scaleX, scaleY, scaleZ)
	{
		_trackEntries = new Dictionary<int, TrackEntry>();
		// The root must carry a SkeletonAnimation, since its state is subscribed to on the next
		// line without a null check.
		_skeletonAnimation = _root.GetComponent<SkeletonAnimation>();
		_skeletonAnimation.state.Event += _handleAnimationEvent;
		_skeletonAnimation.state.Complete += _handleAnimationComplete;
		_skeletonAnimation.state.Start += _handleAnimationStart;
		_skeletonAnimation.state.End += _handleAnimationEnd;

		_skeletonUtility = _root.GetComponent<SkeletonUtility>();
	}


	//############ Get/Set methods
	public SkeletonAnimation skeletonAnimation {
		get {
			return _skeletonAnimation;
		}
	}

	//############ Public methods
	public override void dispose()
	{
		_trackEntries.Clear();

		// Handlers are removed while _skeletonAnimation is still set. It is cleared only after
		// base.dispose.
		_skeletonAnimation.state.Event -= _handleAnimationEvent;
		_skeletonAnimation.state.Complete -= _handleAnimationComplete;
		_skeletonAnimation.state.Start -= _handleAnimationStart;
		_skeletonAnimation.state.End -= _handleAnimationEnd;
		base.dispose();
		_skeletonAnimation = null;
		_skeletonUtility = null;
		_trackEntries = null;
	}
	public override void update(float dt)
	{
		base.update(dt);
	}	


	//############ Protected/Private methods
	protected override void _applyColor()
	{
		// Tints the whole skeleton with the combined color.
		_skeletonAnimation.skeleton.SetColor(_multipliedColor);
	}
	protected virtual void _handleAnimationEvent(Spine.AnimationState state, int trackIndex, Spine.Event e)
	{
	}
	protected virtual void _handleAnimationComplete(Spine.AnimationState state, int trackIndex, int loop)
	{
	}
	protected virtual void _handleAnimationStart(Spine.AnimationState state, int trackIndex)
	{
		// Reads the entry back from the state, because the handler arguments carry only the track
		// index.
		_trackEntries[trackIndex] = _skeletonAnimation.state.GetCurrent(trackIndex);
	}
	protected virtual void _handleAnimationEnd(Spine.AnimationState state, int trackIndex)
	{
		// Keeps the key with a null value, so _getCurrentTrackEntry returns null for a track that
		// has ended.
		_trackEntries[trackIndex] = null;
	}


	//########## Spine functions - Behaviour
	public string animationName {
		get {
			return _skeletonAnimation.AnimationName;
		}
		set {
			_skeletonAnimation.AnimationName = value;
		}
	}
	//Control calculation of normals
	public bool calculateNormals {
		set {
			_skeletonAnimation.calculateNormals = value;
		}
		get {
			return _skeletonAnimation.calculateNormals;
		}
	}
	public bool calculateTangents {
		set {
			_skeletonAnimation.calculateTangents = value;
		}
		get {
			return _skeletonAnimation.calculateTangents;
		}
	}
	//Control the script enable status
	public bool enabled {
		get {
			return _skeletonAnimation.enabled;
		}
		set {
			_skeletonAnimation.enabled = value;
		}
	}
	public bool frontFacing {
		set {
			_skeletonAnimation.frontFacing = value;
		}
		get {
			return _skeletonAnimation.frontFacing;
		}
	}
	public bool immutableTriangles {
		set {
			_skeletonAnimation.immutableTriangles = value;
		}
		get {
			return _skeletonAnimation.immutableTriangles;
		}
	}
	public string initialSkinName {
		set {
			_skeletonAnimation.initialSkinName = value;
		}
		get {
			return _skeletonAnimation.initialSkinName;
		}
	}
	public bool logErrors {
		set {
			_skeletonAnimation.logErrors = value;
		}
		get {
			return _skeletonAnimation.logErrors;
		}
	}
	public bool loop {
		set {
			_skeletonAnimation.loop = value;
		}
		get {
			return _skeletonAnimation.loop;
		}
	}
	//Control the name of the object
	public string name {
		// A component's name and tag belong to its GameObject, so these rename or retag the whole
		// object that carries the skeleton.
		set {
			_skeletonAnimation.name = value;
		}
		get {
			return _skeletonAnimation.name;
		}
	}
	//Control the tag of the object
	public string tag {
		set {
			_skeletonAnimation.tag = value;
		}
		get {
			return _skeletonAnimation.tag;
		}
	}
	public float timeScale {
		set {
			_skeletonAnimation.timeScale = value;
		}
		get {
			return _skeletonAnimation.timeScale;
		}
	}

	//########## Spine functions - Rendering
	public bool renderMeshes {
		set {
			_skeletonAnimation.renderMeshes = value;	
		}
		get {
			return _skeletonAnimation.renderMeshes;
		}
	}
	public float zSpacing {
		set {
			_skeletonAnimation.zSpacing = value;
		}
		get {
			return _skeletonAnimation.zSpacing;
		}
	}


	//########## Spine functions
	public void setSkin(string skinName)
	{
		// Bones and slots go back to the setup pose before the new skin is applied.
		setToSetupPose();
		_skeletonAnimation.skeleton.SetSkin(skinName);
	}
	public virtual void setAnimation(int trackIndex, SPINE_ANIM animation, float timeScale = 1, bool loop = false, bool setupPose = true)
	{
		// timeScale is set on the SkeletonAnimation as a whole, so it speeds up or slows down
		// every track, not just this one.
		_skeletonAnimation.state.SetAnimation(trackIndex, ConstantsLocalization.getSpineAnimationString(animation), loop);
		_skeletonAnimation.timeScale = timeScale;
		if(setupPose)
		{
			// With setupPose, the skeleton is reset, posed at the new entry's current time, and
			// then updated at once. The new pose therefore shows without waiting for the next
			// frame update.
			TrackEntry entry = _skeletonAnimation.state.GetCurrent(trackIndex);
			_skeletonAnimation.skeleton.SetToSetupPose();
			_skeletonAnimation.skeleton.PoseWithAnimation(entry.Animation.Name, entry.Time, entry.Loop);
			_skeletonAnimation.Update();
		}
	}
	public void addAnimation(int trackIndex, SPINE_ANIM animation, bool loop = false, float delay = 0)
	{
		// Queued after the track's current entry. delay is passed unchanged to AddAnimation.
		_skeletonAnimation.state.AddAnimation(trackIndex, ConstantsLocalization.getSpineAnimationString(animation), loop, delay);
	}
	public void clearTrack(int trackIndex)
	{
		_skeletonAnimation.state.ClearTrack(trackIndex);
	}
	//Time goes from 0-1 (0 start, 1 end of animation) on track 0 by default
	public virtual void setTime(float timeValue, int trackIndex = 0)
	{
		// Example: timeValue 0.5 on an entry whose endTime is 2 sets its time to 1. With nothing
		// playing on the track, the call does nothing.
		if (_skeletonAnimation.state.GetCurrent(trackIndex) != null)
			_skeletonAnimation.state.GetCurrent(trackIndex).time = timeValue * _skeletonAnimation.state.GetCurrent(trackIndex).endTime;
	}
	protected TrackEntry _getCurrentTrackEntry(int trackIndex = 0)
	{
		// Only tracks that have fired a start event exist as keys. For any other index, the
		// dictionary indexer throws KeyNotFoundException.
		return _trackEntries[trackIndex];
	}

	public void setToSetupPose()
	{
		// Called by setSkin before switching skins, and can be called on its own to reset the
		// pose.
		_skeletonAnimation.skeleton.SetToSetupPose();
	}

	public bool flipX {
		get {
			return _skeletonAnimation.skeleton.FlipX;
		}
		set {
			_skeletonAnimation.skeleton.FlipX = value;
		}
	}

	public bool flipY {
		get {
			return _skeletonAnimation.skeleton.FlipY;
		}
		set {
			_skeletonAnimation.skeleton.FlipY = value;
		}
	}
}
