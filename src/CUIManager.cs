/*
 * Keeps a registry of UI pages keyed by page id: pages already present in the scene (available),
 * pages currently shown (active), and pages built at runtime from Resources when a requested page
 * is not available (fallback). AddPage moves a page into the active set and runs its show and
 * start steps; RemovePage reverses this and destroys fallback pages. The per-frame and fixed
 * updates are forwarded only to active pages. Single GameObjects are hidden by pushing them to a
 * far z depth, and their earlier position is remembered so they can be put back later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CUIManager : CObjectBehaviourSingleton<CUIManager>
{
    private UIRoot m_UiRoot;
    /// <summary>
    /// Holds only pages created by FallBackByCreatingPage. RemovePageFromActiveList uses membership
    /// here to decide whether the page's GameObject is destroyed.
    /// </summary>
    public Dictionary<CUIPage.EUIPageId, CUIPage> FallBackPageDictionary = new Dictionary<CUIPage.EUIPageId, CUIPage>();
    /// <summary>
    /// Created lazily on first access, so the getter never returns null.
    /// </summary>
    public Dictionary<CUIPage.EUIPageId, CUIPage> ActiveUIPageDictionary
    {
        get
        {

            if (m_dicstionaryOfActiveUIPage == null)
            {
                m_dicstionaryOfActiveUIPage = new Dictionary<CUIPage.EUIPageId, CUIPage>();
            }

            return m_dicstionaryOfActiveUIPage;
        }
    }

    private Dictionary<CUIPage.EUIPageId, CUIPage> m_dicstionaryOfActiveUIPage;


    /// <summary>
    /// Created lazily like ActiveUIPageDictionary. AddPage reads this set but never fills it.
    /// </summary>
    public Dictionary<CUIPage.EUIPageId, CUIPage> AvailableUIPageDictionary
    {
        get
        {
            if (m_dictionaryOfAvailablePages == null)
            {
                m_dictionaryOfAvailablePages = new Dictionary<CUIPage.EUIPageId, CUIPage>();
            }
            return m_dictionaryOfAvailablePages;
        }
    }


    private Dictionary<CUIPage.EUIPageId, CUIPage> m_dictionaryOfAvailablePages;

    public CUIManager()
    {
        
    }


    protected override void OnStart()
    {
        base.OnStart();
        m_UiRoot = CGameFSM.Instance.UIRoot;
    }


    public CUIPage GetPageByEnum(CUIPage.EUIPageId a_value)
    {
        CUIPage page;

        if (ActiveUIPageDictionary != null &&
            ActiveUIPageDictionary.TryGetValue(a_value, out page))
        {
            return page;
        }
        return null;
    }

    public bool IsPageActive(CUIPage.EUIPageId a_value)
    {
        if (ActiveUIPageDictionary != null)
        {
            return ActiveUIPageDictionary.ContainsKey(a_value);
        }
        return false;
    }

    public CUIPage GetAvialablePageByEnum(CUIPage.EUIPageId a_value)
    {
        CUIPage page;

        if (AvailableUIPageDictionary != null &&
            AvailableUIPageDictionary.TryGetValue(a_value, out page))
        {
            return page;
        }
        return null;
    }


    protected override void OnGameUpdate(float a_fDeltaTime)
    {
        base.OnGameUpdate(a_fDeltaTime);
        foreach (var page in ActiveUIPageDictionary.Values)
        {
            if (page != null)
                page.GameUpdate(a_fDeltaTime);
        }
    }

    protected override void OnFixGameUpdate(float a_fDeltaTime)
    {
        base.OnFixGameUpdate(a_fDeltaTime);

        foreach (var page in ActiveUIPageDictionary.Values)
        {
            if (page != null)
                page.FixGameUpdate(a_fDeltaTime);
        }

    }


    /// <summary>
    /// CROSS_PROMOTION_PAGE is always refused here and in RemovePage. Adding an id that is already
    /// active only logs, so the page is not started twice.
    /// </summary>
    public void AddPage(CUIPage.EUIPageId a_pageId, CUIPage.OnDownloadCompleteCallBack callBack = null)
    {
        if (a_pageId == CUIPage.EUIPageId.CROSS_PROMOTION_PAGE)
        {
            DebugUtils.Log("PAGE CANNOT BE ADDED : " + a_pageId);
            return;
        }
        if (!ActiveUIPageDictionary.ContainsKey(a_pageId))
        {
            GetPageFromAvailablePages(a_pageId, callBack);
        }
        else
        {
            DebugUtils.Log("Page already exits : " + a_pageId.ToString());
        }
    }

    /// <summary>
    /// Pages missing from the available set are built from Resources, and only these get
    /// InstantiatePage here. Either way the page is registered as active before ShowPage, DoStart
    /// and DownloadingComplete run in that order. If creation fails, the page is not registered.
    /// </summary>
    void GetPageFromAvailablePages(CUIPage.EUIPageId a_pageId, CUIPage.OnDownloadCompleteCallBack callBack)
    {
        CUIPage page;

        if (!AvailableUIPageDictionary.TryGetValue(a_pageId, out page))
        {
            DebugUtils.Warning("Page is not available in the scene currently, you might have forgotten to to add it to the scene : " + a_pageId);
            page = FallBackByCreatingPage(a_pageId);
            if (page == null)
            {
                return;
            }
            page.InstantiatePage();
        }
        {
                page.callBack = callBack;
                ActiveUIPageDictionary.Add(a_pageId, page);
                page.ShowPage();
                page.DoStart();
                page.DownloadingComplete();
           
        }
    }

    /// <summary>
    /// Loads a prefab named after the enum value from the UI asset path, for example the path
    /// followed by "CROSS_PROMOTION_PAGE". It parents the prefab under the UI root with zero local
    /// position and unit scale. The new page is recorded as a fallback but not added to the
    /// available set.
    /// </summary>
    CUIPage FallBackByCreatingPage(CUIPage.EUIPageId a_pageId)
    {
        string path = CGameSettings.UIAssetPath;
        UnityEngine.Object prefabToBeLoaded = Resources.Load(path + a_pageId.ToString());
        DebugUtils.Log("FallBackByCreatingPage = " + path + a_pageId.ToString());

        GameObject pageobj = (GameObject)Instantiate(prefabToBeLoaded);
        if (pageobj != null)
        {
            DebugUtils.Log("FallBackByCreatingPage = " + path + a_pageId.ToString());
            pageobj.transform.parent = CGameFSM.Instance.UIRoot.gameObject.transform;
            pageobj.transform.localPosition = new Vector3(0, 0, 0);
            pageobj.transform.localScale = new Vector3(1, 1, 1);
            pageobj.name = a_pageId.ToString();
            CUIPage page = pageobj.GetComponent<CUIPage>();
            // Dictionary.Add throws if this id is already recorded as a fallback.
            FallBackPageDictionary.Add(a_pageId, page);
            return page;
        }
        else
        {
            DebugUtils.Log("FallBackByCreatingPage page not instantiated ");
        }
        return null;
    }
    public void RemovePage(CUIPage.EUIPageId a_pageId)
    {
        if (a_pageId == CUIPage.EUIPageId.CROSS_PROMOTION_PAGE)
        {
            DebugUtils.Log("page not added so dont remove " + a_pageId);
            return;
        }
        RemovePageFromActiveList(a_pageId);
    }

    /// <summary>
    /// The page is removed from the active set before it is hidden and stopped, so later update
    /// passes skip it. A page that was created as a fallback is also dropped from both lookups, and
    /// its GameObject is destroyed.
    /// </summary>
    void RemovePageFromActiveList(CUIPage.EUIPageId a_pageId)
    {
        CUIPage page;
        if (!ActiveUIPageDictionary.TryGetValue(a_pageId, out page))
        {
            return;
        }
        ActiveUIPageDictionary.Remove(a_pageId);
        page.HidePage();
        page.DoStop();
        if (FallBackPageDictionary.ContainsKey(a_pageId))
        {
            page = FallBackPageDictionary[a_pageId];
            FallBackPageDictionary.Remove(a_pageId);
            if (AvailableUIPageDictionary.ContainsKey(a_pageId))
                AvailableUIPageDictionary.Remove(a_pageId);
            Destroy(page.gameObject);
        }
    }

    /// <summary>
    /// Hides only available pages that are not active, so pages currently in use stay visible.
    /// </summary>
    public void HideAllPages()
    {
        foreach (KeyValuePair<CUIPage.EUIPageId, CUIPage> pair in AvailableUIPageDictionary)
        {
            CUIPage page;
            if (!ActiveUIPageDictionary.TryGetValue(pair.Key, out page))
            {
                pair.Value.HidePage();
            }
        }
    }

    /// <summary>
    /// Waits two seconds, then calls InstantiatePage on one available page per frame. It iterates
    /// over a copy, so pages added to or removed from the available set between frames do not break
    /// the loop.
    /// </summary>
    public IEnumerator ReadyInstantiationForAllPages()
    {
        yield return new WaitForSeconds(2);
        var tempUIPageDictionary = new Dictionary<CUIPage.EUIPageId, CUIPage>(AvailableUIPageDictionary);
        foreach (var aPair in tempUIPageDictionary)
        {
            aPair.Value.InstantiatePage();
            // Wait for a frame
            yield return null;
        }
    }

    /// <summary>
    /// Maps each hidden object to the local position it had before it was hidden. ShowElement
    /// restores that position.
    /// </summary>
    private Dictionary<object, Vector3> m_DictionaryOfObjectToBeMoved = new Dictionary<object, Vector3>();

    public void SetActive(GameObject aObj, bool aActive)
    {
        if (aActive)
        {
            ShowElement(aObj);
        }
        else
        {
            HideElement(aObj);
        }
    }

    /// <summary>
    /// The saved position is only written when z is above -9000. Hiding an object that is already
    /// at HideDepth (-9999) therefore keeps its earlier visible position instead of replacing it
    /// with the hidden one.
    /// </summary>
    public void HideElement(GameObject aObj)
    {
        Vector3 pos = aObj.transform.localPosition;

        Vector3 vector;
        if (!m_DictionaryOfObjectToBeMoved.TryGetValue(aObj, out vector))
        {
            if (pos.z > -9000)
                m_DictionaryOfObjectToBeMoved.Add(aObj, pos);
        }
        else
        {
            if (pos.z > -9000)
                m_DictionaryOfObjectToBeMoved[aObj] = pos;
        }

        aObj.transform.localPosition = new Vector3(pos.x, pos.y, HideDepth);
    }

    /// <summary>
    /// Restores the saved position if there is one. Otherwise it keeps x and y and sets z to 0, so
    /// an object hidden at (5, 2, -9999) with no record comes back at (5, 2, 0). The saved entry is
    /// kept after restoring.
    /// </summary>
    public void ShowElement(GameObject aObj)
    {
        Vector3 pos = aObj.transform.localPosition;
        Vector3 vector;
        if (!m_DictionaryOfObjectToBeMoved.TryGetValue(aObj, out vector))
        {
            vector = pos;
            vector.z = 0;
        }

        aObj.transform.localPosition = vector;
    }

    public void CleanTheDictionaryOfObjects()
    {
        m_DictionaryOfObjectToBeMoved.Clear();
    }

    public float HideDepth = -9999;

    public int m_PushUpDepthValue = 30;
    /// <summary>
    /// Each name is searched under the page object, and names with no matching UIWidget are
    /// skipped. The returned list can therefore be shorter than itemNameList.
    /// </summary>
    internal List<GameObject> PushWidgetListUp(List<string> itemNameList, CUIPage.EUIPageId a_WidgetContainingPageId)
    {

        GameObject pageObj = null;
        // Use the containing page if it is available, otherwise the UI root
        if (m_dictionaryOfAvailablePages.ContainsKey(a_WidgetContainingPageId))
        {
            pageObj = m_dictionaryOfAvailablePages[a_WidgetContainingPageId].gameObject;
        }
        else if (CGameFSM.Instance.UIRoot != null)
        {
            pageObj = CGameFSM.Instance.UIRoot.gameObject;
        }
        List<GameObject> widgetList = new List<GameObject>();
        foreach (var itemName in itemNameList)
        {
            var item = TransformExtenstions.FindComponentsInChildren<UIWidget>(pageObj, itemName);
            if (item != null)
            {
                widgetList.Add(item.gameObject);
            }
        }

        return widgetList;
    }

    /// <summary>
    /// Makes the named widget under the UI root pulse between its from scale and 1.1 times that
    /// scale. If the widget has no TweenScale, one is added first.
    /// </summary>
    internal void PutScaling(string itemName)
    {
        var item = TransformExtenstions.FindComponentsInChildren<UIWidget>(CGameFSM.Instance.UIRoot.gameObject, itemName);
        GameObject m_gameObject = item.gameObject;
        TweenScale twScale = m_gameObject.GetComponent<TweenScale>();
        if (twScale == null)
        {
            twScale = m_gameObject.AddComponent<TweenScale>();
        }
        twScale.to = twScale.from * 1.1f;
        twScale.style = UITweener.Style.PingPong;
        twScale.enabled = true;
    }
}
