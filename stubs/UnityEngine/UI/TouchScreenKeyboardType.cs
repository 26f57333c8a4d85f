// Stand-in for Unity's UnityEngine.TouchScreenKeyboardType: the on-screen keyboard kinds an InputField asks for.
namespace UnityEngine
{
    public enum TouchScreenKeyboardType
    {
        Default = 0
    }
}
