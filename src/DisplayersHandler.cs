/*
 * Holds the world, icon, group-info, text, builder and information displayers as
 * inspector-assigned references and exposes each through a getter, so other code can reach any
 * displayer through this one component.
 */
using UnityEngine;

namespace SpaceCraft
{
    public class DisplayersHandler : MonoBehaviour
    {
        public ItemWorldDislpayer itemWorldDisplayer;

        public IconWorldDisplayer iconWorldDisplayer;

        public GroupInfosDisplayer groupInfosDisplayer;

        public TextWorldDisplayer textWorldDisplayer;

        public BuilderDisplayer builderDisplayer;

        public InformationsDisplayer informationsDisplayer;

        /// <summary>
        /// Each getter returns the field exactly as assigned in the inspector; nothing is created
        /// or searched for, so an unassigned field comes back null.
        /// </summary>
        public ItemWorldDislpayer GetItemWorldDislpayer()
        {
            return itemWorldDisplayer;
        }

        public GroupInfosDisplayer GetGroupInfosDisplayer()
        {
            return groupInfosDisplayer;
        }

        public IconWorldDisplayer GetIconWorldDislpayer()
        {
            return iconWorldDisplayer;
        }

        public TextWorldDisplayer GetTextWorldDisplayer()
        {
            return textWorldDisplayer;
        }

        public BuilderDisplayer GetBuilderDisplayer()
        {
            return builderDisplayer;
        }

        public InformationsDisplayer GetInformationsDisplayer()
        {
            return informationsDisplayer;
        }
    }
}
