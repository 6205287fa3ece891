/*
 * Exercises the shared AppFacade directly: a registered command runs against a registered proxy,
 * and mediators receive only the notifications they list. CountProxy gathers what AddCommand adds,
 * and LogMediator records notification bodies. All names carry a pmTest prefix because the facade
 * is a process-wide singleton that these tests share with the others.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Xunit;

public class PureMvcTests
{
	class CountProxy : Proxy
	{
		/// <summary>
		/// new hides the base NAME so that RetrieveProxy in AddCommand looks up this test's own
		/// key.
		/// </summary>
		public new const string NAME = "PureMvcTestsProxy";
		public int total;
		public CountProxy() : base(NAME) { }
	}

	class AddCommand : SimpleCommand
	{
		/// <summary>
		/// The body is cast to int, so the notification must carry an int body.
		/// </summary>
		public override void Execute(INotification notification)
		{
			(Facade.RetrieveProxy(CountProxy.NAME) as CountProxy).total += (int)notification.Body;
		}
	}

	class LogMediator : Mediator
	{
		public List<object> got = new List<object>();
		public LogMediator(string name) : base(name) { }
		public override IList<string> ListNotificationInterests() { return new List<string> { "pmTestReply" }; }
		public override void HandleNotification(INotification notification) { got.Add(notification.Body); }
	}

	[Fact]
	public void NotificationRunsItsCommandOnTheRetrievedProxy()
	{
		AppFacade facade = AppFacade.getInstance();
		CountProxy proxy = new CountProxy();
		facade.RegisterProxy(proxy);
		facade.RegisterCommand("pmTestAdd", typeof(AddCommand));
		// 2 and 3 add up to 5. pmTestOther has no command registered, so its 7 is never added.
		facade.SendNotification("pmTestAdd", 2);
		facade.SendNotification("pmTestAdd", 3);
		facade.SendNotification("pmTestOther", 7);
		Assert.Equal(5, proxy.total);
	}

	[Fact]
	public void MediatorHearsItsInterestsUntilRemoved()
	{
		AppFacade facade = AppFacade.getInstance();
		LogMediator m = new LogMediator("pmTestMediator");
		facade.RegisterMediator(m);
		facade.SendNotification("pmTestReply", 1);
		facade.SendNotification("pmTestOther", 2);
		// RemoveMediator returns the removed instance. The reply sent afterwards and the earlier
		// pmTestOther are both unheard, leaving only body 1.
		Assert.Same(m, facade.RemoveMediator("pmTestMediator"));
		facade.SendNotification("pmTestReply", 3);
		Assert.Equal(new object[] { 1 }, m.got);
		Assert.Null(facade.RemoveMediator("pmTestMediator"));
	}

	[Fact]
	public void SecondMediatorOfTheSameNameIsIgnored()
	{
		AppFacade facade = AppFacade.getInstance();
		LogMediator first = new LogMediator("pmTestTwice"), second = new LogMediator("pmTestTwice");
		facade.RegisterMediator(first);
		// Registering a second mediator under a name already in use leaves the first in place, so
		// only the first hears the reply.
		facade.RegisterMediator(second);
		facade.SendNotification("pmTestReply", 1);
		facade.RemoveMediator("pmTestTwice");
		Assert.Single(first.got);
		Assert.Empty(second.got);
	}
}
