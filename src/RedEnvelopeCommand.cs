/*
 * Turns the s* notifications into RedEnvelopeProxy requests, unboxing the body where a request
 * takes an argument. The proxy is looked up once, in the constructor. The body must be a boxed int
 * for sNatchRedEnvelope and sRedEnvelopeDetail and a boxed bool for sCloseRedEnvelope, or the cast
 * throws. Unknown names do nothing.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class RedEnvelopeCommand : SimpleCommand
{
    private RedEnvelopeProxy proxy;

    public RedEnvelopeCommand()
    { 
        proxy = Facade.RetrieveProxy(RedEnvelopeProxy.NAME) as RedEnvelopeProxy;
    }

    public override void Execute(INotification notification)
    {
        string name = notification.Name;
        object data = notification.Body;

        switch (name)
        {
            case "sOpenRedEnvelope":
                proxy.sOpenRedEnvelopeWindow();
                break;

            case "sNatchRedEnvelope":
                proxy.sNatchRedEnvelope((int)data);
                break;

            case "sOpenRedEnvelopeRecord":
                proxy.sOpenRedEnvelopeRecordWindow();
                break;

            case "sRedEnvelopeDetail":
                proxy.sRedEnvelopeDetail((int)data);
                break;

            case "sCloseRedEnvelope":
                proxy.sCloseRedEnvelopeWindow((bool)data);
                break;
        }
    }
}
