// Stand-in for the Spine runtime (spine-csharp): a skeleton instance - its data, current skin and
// bones. Any named bone exists; it holds its local rotation.
using System.Collections.Generic;

namespace Spine
{
    public class Skeleton
    {
        private readonly Dictionary<string, Bone> bones = new Dictionary<string, Bone>();
        internal string skinName;

        public Skeleton(SkeletonData data)
        {
            Data = data;
        }

        public SkeletonData Data { get; private set; }

        public void SetSkin(string skinName)
        {
            this.skinName = skinName;
        }

        // Null for a null or empty name.
        public Bone FindBone(string boneName)
        {
            if (string.IsNullOrEmpty(boneName))
                return null;
            Bone bone;
            if (!bones.TryGetValue(boneName, out bone))
            {
                bone = new Bone(boneName);
                bones[boneName] = bone;
            }
            return bone;
        }
    }

    public class Bone
    {
        internal readonly string name;

        internal Bone(string name)
        {
            this.name = name;
        }

        // Local rotation in degrees.
        public float Rotation { get; set; }
    }
}
