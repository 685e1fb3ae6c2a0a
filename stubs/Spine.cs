// Stand-in for the Spine runtime (Spine, Spine.Unity): no drawing. The skeleton's keyed events
// are a table filled by the scene; after SetAnimation they fire in order, one every 0.2 s, once.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class EventData
    {
        public string Name;

        public EventData(string name)
        {
            Name = name;
        }
    }

    public class Event
    {
        public EventData Data;

        public Event(EventData data)
        {
            Data = data;
        }
    }

    public class TrackEntry
    {
        private readonly string animationName;

        internal TrackEntry(string animationName)
        {
            this.animationName = animationName;
        }

        public override string ToString()
        {
            return animationName;
        }
    }

    public class Skeleton
    {
        public string SkinName { get; private set; }

        public void SetSkin(string skinName)
        {
            SkinName = skinName;
        }
    }

    public class AnimationState
    {
        public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);

        public event TrackEntryEventDelegate Event;
        private readonly Unity.SkeletonAnimation owner;
        private TrackEntry current;

        internal AnimationState(Unity.SkeletonAnimation owner)
        {
            this.owner = owner;
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            return current;
        }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            TrackEntry entry = current = new TrackEntry(animationName);
            string[] names;
            if (owner.keyedEvents.TryGetValue(animationName, out names))
            {
                owner.StartCoroutine(FireEvents(entry, names));
            }
            return entry;
        }

        // A newer animation on the track cancels the events still to come.
        private IEnumerator FireEvents(TrackEntry entry, string[] names)
        {
            foreach (string name in names)
            {
                yield return new WaitForSeconds(0.2f);
                if (current != entry)
                {
                    yield break;
                }
                Event?.Invoke(entry, new Spine.Event(new EventData(name)));
            }
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        public AnimationState state;
        public Skeleton Skeleton;
        public Dictionary<string, string[]> keyedEvents = new Dictionary<string, string[]>();

        void Awake()
        {
            state = new AnimationState(this);
            Skeleton = new Skeleton();
        }
    }

    public class SkeletonGraphic : MonoBehaviour
    {
    }
}
