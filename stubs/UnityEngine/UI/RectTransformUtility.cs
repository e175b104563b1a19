// Stand-in for UnityEngine.RectTransformUtility (Unity's engine is not available here): screen points to a rect's
// local space, for screen-space canvases where a UI object's position is its screen position.
namespace UnityEngine
{
    public static class RectTransformUtility
    {
        /// <summary>
        /// The screen point in the rect's local space. The stand-in has no projection, so the camera is not used: the
        /// point is taken on the canvas plane, as for an overlay canvas.
        /// </summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform _rect, Vector2 _screenPoint, Camera _camera, out Vector2 _localPoint)
        {
            _localPoint = Vector2.zero;
            if (_rect == null) { return false; }
            Vector3 local = _rect.InverseTransformPoint(new Vector3(_screenPoint.x, _screenPoint.y, _rect.position.z));
            _localPoint = new Vector2(local.x, local.y);
            return true;
        }
    }
}
