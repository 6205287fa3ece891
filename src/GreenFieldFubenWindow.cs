/*
 * Shows the field dungeon entry window: framed backgrounds, a preview image, a description, a row
 * of reward item icons and an enter button. Clicking enter sends sEnterFieldFuben and closes the
 * window.
 */
using Net;
using Proto;
using UnityEngine;
using AssemblyCSharp;

public class GreenFieldFubenWindow : Window
{
    private Image img;
    private UILabel lblDesc;
    private Button btnGo;

    protected override void OnStart()
    {
        setSize(974, 535);
        initUI();
    }
    private void initUI()
    {

        UICreate.createUISprite(content, "defaultBaseboard3", 242, -161).SetDimensions(410, 280);
        UICreate.createUISprite(content, "defaultBaseboard2", 620, -161).SetDimensions(334, 280);
        UICreate.createUISprite(content, "defaultBaseboard3", 411, -385).SetDimensions(750, 151);
        // The image and labels sit on gameObject while the frames and icons sit on content, so
        // their coordinates are relative to different parents.
        img = UICreate.create<Image>(gameObject, 242, -210);
        img.setSize(407, 276);
        img.enable = false;
        img.Url = UrlManager.GetImagesPath("fuben/50101.jpg");
        lblDesc = UICreate.createLabel(gameObject, LanUtil.getValue("102359"), 463, -141, 100, 30, 20);
        lblDesc.spacingY = 3;
        lblDesc.effectStyle = UILabel.Effect.None;
        UILabel lblSoldie = UICreate.createLabel(gameObject, LanUtil.getValue("102360"), 48, -380, 100, 30, 20);
        lblSoldie.effectStyle = UILabel.Effect.None;
        btnGo = UICreate.createButton(gameObject, LanUtil.getValue("102361"), 728, -477, 125, 60, 24);
        btnGo.onClick = onEnter;
        // Item ids shown as reward icons; each is packed into a ToolVO.
        int[] arr = {201201014, 207000007, 201203002, 201203003, 201205000, 201205001, 201100000};
        for (int i = 0; i < arr.Length; i++)
        {
            ToolVO vo = new ToolVO();
            vo = MoreUtil.PackVo(arr[i].ToString());
            ToolImage tool = UICreate.create<ToolImage>(content, 0, 0);
            tool.Value = vo;
            
            tool.cellType = (int)CellType.NO_COUNT;
            tool.setSize(PackUtil.packImageWidth, PackUtil.packImageHeight);
            // Icons step 80 units to the right: the first at x 81, the seventh at 81 + 6 * 80 =
            // 561.
            tool.setLocation(81+i * 80, -393);
        }

    }
    private void onEnter(GameObject g)
    {
        AppFacade.getInstance().SendNotification("sEnterFieldFuben");
        destroy();
    }
}
