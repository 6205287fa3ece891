/*
 * Connects SpoorIllusionWindow to the facade. It listens for three notifications and passes each
 * body, cast to the type the view method takes, to the matching window method.
 */
using PureMVC.Patterns;
using System.Collections.Generic;
using AssemblyCSharp;
using Proto;


public class SpoorIllusionMediator : Mediator
{
    public new const string NAME = "SpoorIllusionMediator";
    public SpoorIllusionMediator(object viewComponent) : base(NAME, viewComponent) { }

    /// <summary>
    /// Cast on every access; the result is null if the view component is not a SpoorIllusionWindow.
    /// </summary>
    public SpoorIllusionWindow view
    {
        get { return ViewComponent as SpoorIllusionWindow; }
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> list = new List<string>();
        list.Add("aSpoorIllusionInfo");
        list.Add("loockSpoorIllusionInfo");
        list.Add("rSetSpoorIllusion");
        return list;
    }

    public override void HandleNotification(PureMVC.Interfaces.INotification notification)
    {
        string name = notification.Name;
        object body = notification.Body;
        switch (name)
        {
            case "aSpoorIllusionInfo":
                view.spoorIllusionInfo(body as Proto51403205);
                break;
            case "loockSpoorIllusionInfo":
                view.setSpoorModel((int)body);
                break;
            case "rSetSpoorIllusion":
                view.setSpoorIllusion((int)body);
                break;
        }
    }
}
