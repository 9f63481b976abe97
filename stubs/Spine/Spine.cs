// Stand-in for the Spine runtime (spine-csharp) and spine-unity's skeleton components: no skeleton
// file is read. An animation set on a track "plays" for 1 second of game time (scaled by the
// entry's timeScale), then fires Complete; a looping one fires it every second.
// Lower-case members are public here, as the game reads them (spine-csharp has them internal).
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
	public class Skin
	{
		public string name;
		public Skin(string name) { this.name = name; }
	}

	public class SkeletonData
	{
		public Skin DefaultSkin = new Skin("default");
		/// <summary>The stand-in has no skin list: any named skin is there.</summary>
		public Skin FindSkin(string skinName) { return string.IsNullOrEmpty(skinName) ? null : new Skin(skinName); }
	}

	public class Skeleton
	{
		public SkeletonData data;
		public Skin skin;
		public Skeleton(SkeletonData data) { this.data = data; skin = data.DefaultSkin; }
		public void SetSkin(string skinName) { skin = data.FindSkin(skinName); }
	}

	public class TrackEntry
	{
		public bool loop;
		public float timeScale = 1f;
		public float trackTime;
	}

	public class AnimationState
	{
		public const float AnimationDuration = 1f;
		public delegate void TrackEntryDelegate(TrackEntry trackEntry);
		public event TrackEntryDelegate Complete;
		readonly Dictionary<int, TrackEntry> m_tracks = new Dictionary<int, TrackEntry>();

		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
		{
			TrackEntry entry = new TrackEntry { loop = loop };
			m_tracks[trackIndex] = entry;
			return entry;
		}

		public void Update(float delta)
		{
			foreach (TrackEntry entry in new List<TrackEntry>(m_tracks.Values))
			{
				float before = entry.trackTime;
				entry.trackTime += delta * entry.timeScale;
				int passed = (int)(entry.trackTime / AnimationDuration) - (int)(before / AnimationDuration);
				if (!entry.loop) passed = before < AnimationDuration && entry.trackTime >= AnimationDuration ? 1 : 0;
				for (int i = 0; i < passed; i++)
					if (Complete != null) Complete(entry);
			}
		}
	}
}

namespace Spine.Unity
{
	public class AtlasAsset : ScriptableObject
	{
		public Material[] materials = new Material[0];
	}

	public class SkeletonDataAsset : ScriptableObject
	{
		public AtlasAsset[] atlasAssets = new AtlasAsset[0];
		SkeletonData m_data;
		public SkeletonData GetSkeletonData(bool quiet) { return m_data ?? (m_data = new SkeletonData()); }
	}

	public class SkeletonRenderer : MonoBehaviour
	{
		public SkeletonDataAsset skeletonDataAsset;
		public string initialSkinName = "default";
		public Skeleton skeleton;

		/// <summary>Builds the skeleton (and, in SkeletonAnimation, a new state) when asked to or not built yet.</summary>
		public virtual void Initialize(bool overwrite)
		{
			if (skeleton != null && !overwrite) return;
			skeleton = new Skeleton(skeletonDataAsset != null ? skeletonDataAsset.GetSkeletonData(false) : new SkeletonData());
			if (!string.IsNullOrEmpty(initialSkinName) && initialSkinName != "default") skeleton.SetSkin(initialSkinName);
		}
	}

	public class SkeletonAnimation : SkeletonRenderer
	{
		public AnimationState state;

		public override void Initialize(bool overwrite)
		{
			if (skeleton != null && !overwrite) return;
			base.Initialize(overwrite);
			state = new AnimationState();
		}

		void Update()
		{
			if (state != null) state.Update(Time.deltaTime);
		}
	}
}
