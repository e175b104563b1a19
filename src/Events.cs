/*
 * Declares the delegate types other classes use as event signatures, covering world-object grabs,
 * inventory and logistics changes, group and UI selection, toggles, sliders, construction,
 * settings validation and planet loading.
 */
namespace SpaceCraft
{
    /// <summary>
    /// The notification flag defaults to true, so callers can pass only the world object.
    /// </summary>
    public delegate void Grabed(WorldObject _worldObject, bool _showNotification = true);
    public delegate void GroupSelectedEvent(Group _group);
    public delegate void InventoryModifiedEvent(WorldObject _worldObjectModified, bool _added);
    public delegate void LogisticEntityChangedEvent(LogisticEntity _logisticEntity);
    public delegate void OnChangeButtonBool();
    public delegate void OnChangeSelection(int indexOfSelection);
    public delegate void OnChangeSliderFloat();
    public delegate void OnConstructibleInstantiated(WorldObject _worldObjectInstantiated);
    public delegate void OnValidateSettings(JsonableGameState jsonableGameSettings);
    public delegate void PlanetIsLoaded();
    public delegate void UiOnOffButtonsClick(bool _isOn);
}
