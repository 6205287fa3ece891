/*
 * A lazily created singleton window that previews one spoor on a rotating player model. showWindow
 * stores the id before calling show, and OnStart uses it to build the backdrop, a RotationPlayer
 * showing that spoor, and a name label from the config's "cname" entry. One click on the parent
 * object closes it. destroy tears down the RotationPlayer and sends "hideSpoorEffect".
 */
using UnityEngine;
public class SpoorPreview : Window
{
    private static SpoorPreview instance;
    public static SpoorPreview getInstance()
    {
        // Unity's null check is true for a destroyed component, so a new GameObject and component
        // are created after the window was destroyed.
        if (instance == null)
        {
            GameObject temp = new GameObject();
            instance = temp.AddComponent<SpoorPreview>();
            temp.name = "SpoorPreview";
        }
        return instance;
    }

    public void showWindow(int id)
    {
        // spoorId is set before show because OnStart reads it.
        spoorId = id;
        show();
    }

    int spoorId = 0;
    RotationPlayer rotationPlayer;
    UISprite bg;
    UILabel lblName;
    protected override void OnStart()
    {
        z = -300;
        setSize(974, 535);
        // The base background and close button are hidden; the window is closed by clicking its
        // parent instead.
        bgSprite.gameObject.SetActive(false);
        closeBtn.gameObject.SetActive(false);

        bg = UICreate.createUISprite(content, "defaultBaseboard2", 414, -274);
        bg.SetDimensions(310, 450);
        UISprite mbg = UICreate.createUISprite(bg.gameObject, "defaultBaseboard6", 0, 0);
        mbg.depth = 1;
        mbg.SetDimensions(300, 440);

        UISprite bg2 = UICreate.createUISprite(bg.gameObject, "playerBg", 10, -48);
        bg2.depth = 3;

        if(this.gameObject.transform.parent != null)
        {
            var listener = UIEventListener.Get(this.gameObject.transform.parent.gameObject);
            listener.onClick = (v) =>
            {
                // The handler removes itself before destroy, so a second click does not call
                // destroy again.
                listener.onClick = null;
                this.destroy();
            };
        }


        if (rotationPlayer == null)
        {
            rotationPlayer = new RotationPlayer(content);
            // The vertical position is -455 when career is 3 and -445 otherwise.
            rotationPlayer.setLocation(415, PlayerData.getInstance().data.career == 3 ? -455 : -445, -200);
        }
        rotationPlayer.previewSpoor(spoorId);

        string sName = JsonUtil.getString(SpoorUtil.getConfig(), "spoor."+spoorId+".cname");
        lblName = UICreate.createLabel(gameObject, sName, 367, -139);
        lblName.effectStyle = UILabel.Effect.None;
        lblName.fontSize = 24;
        lblName.depth = 4;

        UISprite titleBg = UICreate.createUISprite(bg.gameObject, "titleBg2",2,187);
        titleBg.SetDimensions(220,33);
        titleBg.depth = 3;
    }

    public override void destroy()
    {
        base.destroy();
        if (rotationPlayer != null)
        {
            rotationPlayer.destroy();
        }
        // After teardown, the "hideSpoorEffect" notification is sent to the rest of the app.
        AppFacade.getInstance().SendNotification("hideSpoorEffect");
    }
}
