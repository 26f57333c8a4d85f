// Stand-in for Spine.Unity's inspector attributes: they mark string fields that name an animation,
// skin or bone of the skeleton; they change nothing at run time.
using System;

namespace Spine.Unity
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SpineAnimation : Attribute
    {
        public string startsWith;
        public string dataField;

        public SpineAnimation(string startsWith = "", string dataField = "")
        {
            this.startsWith = startsWith;
            this.dataField = dataField;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpineSkin : Attribute
    {
        public string startsWith;
        public string dataField;

        public SpineSkin(string startsWith = "", string dataField = "")
        {
            this.startsWith = startsWith;
            this.dataField = dataField;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpineBone : Attribute
    {
        public string startsWith;
        public string dataField;

        public SpineBone(string startsWith = "", string dataField = "")
        {
            this.startsWith = startsWith;
            this.dataField = dataField;
        }
    }
}
