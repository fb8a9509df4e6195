// Stand-in for the Spine runtime's skeleton model (Skeleton, SkeletonData, Animation, Skin, Slot, Bone, Event): blank skeletons.
using System.Collections.Generic;

namespace Spine
{
    // A blank skeleton's data: any animation asked for exists and lasts DefaultDuration unless it is set.
    public class SkeletonData
    {
        public const float DefaultDuration = 1f;

        readonly Dictionary<string, Animation> animations = new Dictionary<string, Animation>();

        public Animation FindAnimation(string animationName)
        {
            if (!animations.TryGetValue(animationName, out var animation))
            {
                animation = new Animation(animationName, DefaultDuration);
                animations[animationName] = animation;
            }
            return animation;
        }
    }

    public class Animation
    {
        public string Name { get; }
        public float Duration { get; set; }

        // Raised once a cycle at half the duration; blank animations raise "appear", the one event the game waits for.
        public List<EventData> Events { get; } = new List<EventData> { new EventData("appear") };

        public Animation(string name, float duration)
        {
            Name = name;
            Duration = duration;
        }
    }

    public class EventData
    {
        public string Name { get; }

        public EventData(string name)
        {
            Name = name;
        }
    }

    public class Event
    {
        public EventData Data { get; }

        public Event(EventData data)
        {
            Data = data;
        }
    }

    public class AnimationStateData
    {
        public SkeletonData SkeletonData { get; }

        public AnimationStateData(SkeletonData skeletonData)
        {
            SkeletonData = skeletonData;
        }
    }

    public class Skin
    {
        public string Name { get; }

        public Skin(string name)
        {
            Name = name;
        }
    }

    public class Bone
    {
        // Blank skeletons have every bone at the skeleton's origin.
        public float WorldX { get; }
        public float WorldY { get; }
    }

    public class Slot
    {
        public Bone Bone { get; } = new Bone();
    }

    public class Skeleton
    {
        readonly Dictionary<string, Slot> slots = new Dictionary<string, Slot>();

        public SkeletonData Data { get; }
        public Skin Skin { get; private set; }

        public Skeleton(SkeletonData data)
        {
            Data = data;
        }

        // Blank skeletons have every skin; the current one is kept for whoever looks.
        public void SetSkin(string skinName)
        {
            if (Skin?.Name != skinName) Skin = new Skin(skinName);
        }

        // Nothing is posed on a blank skeleton, so there is nothing to reset.
        public void SetSlotsToSetupPose()
        {
        }

        public Slot FindSlot(string slotName)
        {
            if (!slots.TryGetValue(slotName, out var slot))
            {
                slot = new Slot();
                slots[slotName] = slot;
            }
            return slot;
        }
    }
}
