using System.Windows.Forms;

namespace Rentavan
{
    /// <summary>
    /// A settings page on a TabPage. GrabControls finds the page's controls and marks it
    /// initialized; Save and Load do nothing before that.
    /// </summary>
    abstract class Page
    {
        protected TabPage _page;

        protected Page(TabPage page)
        {
            _page = page;
        }

        public bool IsInitialized { get; private set; }

        public void GrabControls()
        {
            _grabControls();
            IsInitialized = true;
        }

        protected abstract void _grabControls();

        public abstract void Save();

        public abstract void Load();

        public virtual void OnConnected()
        {
        }

        public virtual void OnDisconnected()
        {
        }
    }
}
