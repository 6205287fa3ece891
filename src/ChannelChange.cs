/*
 * Chat channel filter button. Clicking the sprite this component sits on opens or closes a hidden
 * panel of five checkboxes, one per channel, and each tick or untick writes the matching static
 * isShield flag for other code to read. While the panel is open, the button's collider grows to
 * 1280x1000, so a click anywhere on it closes the panel again. Opening is refused on cross-server
 * maps, and disabling the object closes the panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChannelChange : MonoBehaviour
{
    private List<UILabel> labelList;
    private GameObject content;
    private ChatWindow chatWindow;
    private BoxCollider bc;
    /// <summary>
    /// Split from a localized comma-separated string. Indices 0 to 4 label the big horn, world,
    /// faction, team and system boxes in that order, so the string needs at least five entries.
    /// </summary>
    private string[] chNames = LanUtil.getValue(110239).Split(',');
    private UISlicedSprite sp;
    int basedepth = 1;

    private CheckBox checkbox_World;
    private CheckBox checkbox_System;
    private CheckBox checkbox_Team;
    private CheckBox checkbox_Faction;
    private CheckBox checkbox_BigHorn;

    //世界，综合，组队，帮派，好友
    public static int[] chIndexs = new int[] { 1, 1, 2, 3 };

    public static int currSelectIndex = -1;


    /// <summary>
    /// True means that channel is hidden. The flags start false to match the checkboxes, which all
    /// start selected; because they are static, every instance shares them.
    /// </summary>
    public static bool isShieldWorld = false;
    public static bool isShieldSystem = false;
    public static bool isShieldBigHorn = false;
    public static bool isShieldFaction = false;
    public static bool isShieldTeam = false;
    public static bool isShieldFriend = false;

    void Start()
    {
        sp = gameObject.GetComponent<UISlicedSprite>();
        bc = gameObject.AddComponent<BoxCollider>();
        // The closed hit area is 80x50, centred horizontally at half the sprite's width.
        bc.center = new Vector3(sp.width / 2f, 0);
        bc.size = new Vector3(80, 50);
        UIEventListener.Get(gameObject).onClick = showOrHide;
        content = UICreate.createGameObject(gameObject, 40, 107);
        // The panel sits on its own UIPanel at depth 10 and stays hidden until the first click.
        content.AddComponent<UIPanel>().depth = 10;
        content.SetActive(false);

        //加背景
        UISprite bg = UICreate.createUISprite(content, "defaultBaseboard6", -36, 7);
        bg.SetDimensions(220, 160);
        bg.depth = basedepth;

        // The boxes form two columns at x -118 and 0, in rows at y 56, 0 and -56.
        checkbox_BigHorn = UICreate.createCheckBox(content, chNames[0], -118, 56);
        checkbox_BigHorn.name = "checkbox_BigHorn";
        checkbox_BigHorn.onClick = onShield;
        checkbox_BigHorn.Selected = true;

        checkbox_World = UICreate.createCheckBox(content, chNames[1], 0, 56);
        checkbox_World.name = "checkbox_World";
        checkbox_World.onClick = onShield;
        checkbox_World.Selected = true;

        checkbox_Faction = UICreate.createCheckBox(content, chNames[2], -118, 0);
        checkbox_Faction.name = "checkbox_Faction";
        checkbox_Faction.onClick = onShield;
        checkbox_Faction.Selected = true;

        checkbox_Team = UICreate.createCheckBox(content, chNames[3], 0, 0);
        checkbox_Team.name = "checkbox_Team";
        checkbox_Team.onClick = onShield;
        checkbox_Team.Selected = true;

        checkbox_System = UICreate.createCheckBox(content, chNames[4], -118, -56);
        checkbox_System.name = "checkbox_System";
        checkbox_System.onClick = onShield;
        checkbox_System.Selected = true;
        
        Transform parent = transform;
        // ChatWindow is looked up exactly five transforms above this one, so the lookup depends on
        // that hierarchy depth. At any other depth GetComponent finds nothing and chatWindow stays
        // null.
        for (int i = 0; i < 5; i++)
            parent = parent.parent;
        chatWindow = parent.gameObject.GetComponent<ChatWindow>();
    }

    /// <summary>
    /// Matches the checkbox by name and sets its flag to the negation of its selection. For
    /// example, unticking World sets isShieldWorld to true.
    /// </summary>
    void onShield(GameObject go)
    {
        switch (go.name)
        {
            case "checkbox_BigHorn":
                isShieldBigHorn = !checkbox_BigHorn.Selected;
                break;
            case "checkbox_World":
                isShieldWorld = !checkbox_World.Selected;
                break;
            case "checkbox_Faction":
                isShieldFaction = !checkbox_Faction.Selected;
                break;
            case "checkbox_Team":
                isShieldTeam = !checkbox_Team.Selected;
                break;
            case "checkbox_System":
                isShieldSystem = !checkbox_System.Selected;
                break;
        }
    }

    void showOrHide(GameObject go)
    {
        /*
         * 保证跨服地图不能切换频道
         */
        if(AssemblyCSharp.FuBenUtil.isCrossServer)
        {
            return;
        }
       
        content.SetActive(!content.activeSelf);
        // The enlarged collider catches clicks outside the panel and routes them back here to
        // close it; closing restores the 80x50 size.
        bc.size = content.activeSelf ? new Vector3(1280, 1000) : new Vector3(80, 50);
    }

    void channelChange(GameObject go)
    {
        ChatUtil.isHorn = int.Parse(go.name) == 0 ? true : false;
        currSelectIndex = int.Parse(go.name);
        chatWindow.OpenOtherChatWindow(chIndexs[int.Parse(go.name)]);
        showOrHide(go);
    }

    /*
     * 如果此脚本中的content物体处于显示状态，则执行showOrhide方法。
     */

    void OnDisable()
    {
        // Closes the panel and shrinks the collider when the object is disabled, so it does not
        // reappear open later; this also applies on a cross-server map.
        if (content.gameObject.activeSelf)
        {
            content.SetActive(false);
            bc.size = new Vector3(80, 50);
        }
    }
}
