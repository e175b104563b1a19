/*
 * Flags choosing which blocks GroupInfosDisplayer.Show fills. Every flag defaults to false, except
 * ingredient availability, which defaults to true.
 */
namespace SpaceCraft
{
    public class GroupInfosDisplayerBlocksSwitches
    {
        public bool showDescription { get; set; }
        public bool showActions { get; set; }
        public bool showRecipe { get; set; }
        public bool showUnits { get; set; }
        public bool showUnlockables { get; set; }
        public bool showUnlockablesFullUnit { get; set; }
        public bool showMultipliers { get; set; }
        public bool showInfos { get; set; }

        /// <summary>
        /// Matters only when showRecipe is on.
        /// </summary>
        public bool showIngredientsAvailibility { get; set; } = true;
    }
}
