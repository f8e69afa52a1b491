// Stand-in for the Spine runtime (a renderer of skeletal animation): a skeleton records its skin and
// the attachment of each slot; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class Skeleton
    {
        public string Skin { get; private set; } = "default";
        public readonly Dictionary<string, string> Attachments = new Dictionary<string, string>();
        public void SetSkin(string skinName) => Skin = skinName;
        public void SetAttachment(string slotName, string attachmentName) => Attachments[slotName] = attachmentName;
        public void SetToSetupPose() { }
    }

    public class EventData { public string Name; }
    public class Event { public EventData Data; }
    public class TrackEntry { }
}

namespace Spine.Unity
{
    public class SkeletonAnimator : MonoBehaviour
    {
        Skeleton _skeleton = new Skeleton();
        public Skeleton Skeleton => _skeleton;
        public Skeleton skeleton => _skeleton;
    }
}
