/*
 * Declares UpdateBonesDelegate, a void callback type that takes one ISkeletonAnimation argument.
 */
using Spine.Unity;
public delegate void UpdateBonesDelegate(ISkeletonAnimation skeletonRenderer);
