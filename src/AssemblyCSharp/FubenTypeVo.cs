/*
 * Holds a dungeon's scene id and previous scene id, its panel tab, exit button placement and
 * button title.
 */
namespace AssemblyCSharp
{
	public class FubenTypeVo
	{
        public int sceneId;
        public int lastSceneId;
        /** 副本弹出的tab **/
        public int showFuBenPanelIndex = 0;
        /** 退出状态 0:右上角，1:左上角 2：不退出**/
        public int fubenExitState = 2;
        public string btnTitle = LanUtil.getValue(110306);

        public FubenTypeVo()
		{
		}
	}
}
