/*
 * Reusable window whose identifier comes from the serialized uiType field, so one class can stand
 * in for any window type that needs no custom open logic.
 */
namespace SpaceCraft
{
    public class UiWindowGeneric : UiWindow
    {
        public DataConfig.UiType uiType;
        
        public override DataConfig.UiType GetUiIdentifier()
        {
            uiIdentifier = uiType;
            return uiIdentifier;
        }

        public override void OnOpen()
        {
            base.OnOpen();
        }
    }
}
