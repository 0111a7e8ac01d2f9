// Stand-in for UnityEngine.Rendering.SortingGroup: it only holds the draw order, there being no renderer.
namespace UnityEngine.Rendering
{
    public class SortingGroup : Behaviour
    {
        public int sortingOrder;
    }
}
