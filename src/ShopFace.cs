/*
 * Runs the shop panel, which slides in when enabled and slides out on back before it hides. Start
 * fills each role slot in child order with its price, an instantiated role prefab, and its owned
 * and in-use state read from preferences.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class ShopFace : MonoBehaviour
{
    private UIScrollView scrollView;
    private Transform roles;
    private TweenPosition tweenPos;
    private UIButton backBtn;
    private UILabel goldLabel;
    public GameObject useRoleBtn;
    /// <summary>
    /// Indexed by slot order, so roles may hold at most five children; the first role costs
    /// nothing.
    /// </summary>
    private int[] rolesPrice = new int[] { 0, 500, 800, 1000, 20000 };
    private void Awake()
    {
        scrollView = transform.Find("Scroll View").GetComponent<UIScrollView>();
        roles = scrollView.transform.Find("roles");
        tweenPos = GetComponent<TweenPosition>();
        backBtn = transform.Find("backBtn").GetComponent<UIButton>();
        backBtn.onClick.Add(new EventDelegate(this, "OnBackClick"));
        goldLabel = transform.Find("goldLabel").GetComponent<UILabel>();
        UpdateGoldShow();
    }
    private void OnEnable()
    {
        tweenPos.PlayForward();
    }
    private void Start()
    {
        int num = 0;
        foreach (Transform item in roles)
        {
            // The price uses num before the increment on the next line, so the third slot (num 2)
            // shows 800 and loads role_2.
            item.GetComponent<RoleShow>().label.text = rolesPrice[num].ToString();
            Object role = Resources.Load("Prefab/shop/role_" + num++, typeof(GameObject));
            GameObject go = Instantiate(role as GameObject, item);
            item.GetComponent<RoleShow>().roleName = role.name;
            // Lets dragging the role model scroll the list like the rest of the slot.
            go.GetComponent<UIDragScrollView>().scrollView = scrollView;   //设置拖拽
            // Ownership and the in-use role are both keyed by the loaded prefab's name.
            if (PlayerPrefs.GetInt(role.name)==1)
            {
                item.GetComponent<RoleShow>().CloseGetBtn();
            }
            if(PlayerPrefs.GetString("useRole")== role.name)
            {
                // The slot of the role in use keeps its use button hidden and stored here.
                useRoleBtn = item.GetComponent<RoleShow>().useBtn.gameObject;
                useRoleBtn.SetActive(false);
            }
        }  
    }
    public void UpdateGoldShow()
    {
        goldLabel.text = PlayerPrefs.GetInt("gold").ToString();
    }
    private void OnBackClick()
    {
        Menu.BtnSoundManager(backBtn);
        tweenPos.PlayReverse();
        StartCoroutine(Menu.HidePanel(gameObject, tweenPos.duration));
    }
}
