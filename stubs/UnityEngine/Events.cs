// Stand-in for UnityEngine.Events: the parameterless callback delegate.
namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
