// Stand-in for UnityEngine.UI.Text (Unity's legacy UI text; the engine is not available here): holds the text it
// shows.
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        [TextArea(3, 10)] [SerializeField] protected string m_Text = "";

        protected Text()
        {
        }

        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }
    }
}
