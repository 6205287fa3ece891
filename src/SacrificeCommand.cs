/*
 * Routes two sacrifice requests to the proxy, which is looked up once and cached: ball info with
 * an int index, and a sacrifice with a SacrificeSendVO.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using AssemblyCSharp;

public class SacrificeCommand  : SimpleCommand
{
	private SacrificePorxy proxy;
	public override void Execute (INotification notification)
	{
		if (proxy == null) {
			proxy = Facade.RetrieveProxy(SacrificePorxy.NAME) as SacrificePorxy;
		}


		string name = notification.Name;
		object body = notification.Body;

		switch (name) {
		case "sSacrificeBallInfoReq":
				proxy.sBallInfo((int)body);
				break;
        case "sSacrificeResultInfoReq":
				proxy.sBallSacrifice(body as SacrificeSendVO);
				break;
		}

	}
}
