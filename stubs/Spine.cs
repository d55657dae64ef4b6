// Stand-in for Spine's SkeletonAnimation renderer: prints the animation it is told to play.
using UnityEngine;

public class SkeletonAnimation : MonoBehaviour
{
	public Spine.AnimationState state;

	public SkeletonAnimation()
	{
		state = new Spine.AnimationState(this);
	}
}

namespace Spine
{
	public class AnimationState
	{
		SkeletonAnimation skeleton;

		public AnimationState(SkeletonAnimation skeleton)
		{
			this.skeleton = skeleton;
		}
		public void SetAnimation(int trackIndex, string animationName, bool loop)
		{
			// Prints only, unlike Spine, which also returns a TrackEntry.
			System.Console.WriteLine(skeleton.name + " animation " + animationName);
		}
	}
}
