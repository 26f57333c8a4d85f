// Stand-in for the UI Extensions HorizontalScrollSnap (UnityEngine.UI.Extensions): a paged scroll
// view. It keeps the current page, starts on StartingScreen, reports ChangePage through
// OnSelectionPageChangedEvent and takes new pages into its content. Nothing is laid out or swiped.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI.Extensions
{
    public class HorizontalScrollSnap : MonoBehaviour
    {
        [Serializable]
        public class SelectionPageChangedEvent : UnityEvent<int>
        {
        }

        public int StartingScreen = 0;

        [SerializeField] private SelectionPageChangedEvent m_OnSelectionPageChangedEvent = new SelectionPageChangedEvent();

        private int currentPage;

        public SelectionPageChangedEvent OnSelectionPageChangedEvent
        {
            get { return m_OnSelectionPageChangedEvent; }
            set { m_OnSelectionPageChangedEvent = value; }
        }

        public int CurrentPage
        {
            get { return currentPage; }
        }

        private void Start()
        {
            currentPage = StartingScreen;
        }

        // Goes to the page and raises the page-changed event; an index past the pages is ignored.
        public void ChangePage(int page)
        {
            int pages = Content.childCount;
            if (page < 0 || (pages > 0 && page >= pages))
                return;
            currentPage = page;
            OnSelectionPageChangedEvent.Invoke(page);
        }

        public void AddChild(GameObject go)
        {
            go.transform.SetParent(Content, false);
        }

        // The pages' parent: the ScrollRect's content when there is one, else this object.
        private Transform Content
        {
            get
            {
                ScrollRect scroll = GetComponent<ScrollRect>();
                if (scroll != null && scroll.content != null)
                    return scroll.content;
                return transform;
            }
        }
    }
}
