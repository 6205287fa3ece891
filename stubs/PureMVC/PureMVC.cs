// Stand-in for PureMVC (outside library): facade, notifier, proxy, mediator, simple command and notification,
// written from the calls of src/, with real registration and notification dispatch.
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;

namespace PureMVC.Interfaces
{
	public interface INotification
	{
		string Name { get; }
		object Body { get; }
	}
}

namespace PureMVC.Patterns
{
	public class Notification : INotification
	{
		public Notification(string name, object body = null) { Name = name; Body = body; }
		public string Name { get; private set; }
		public object Body { get; private set; }
	}

	public class Notifier
	{
		public Facade Facade { get { return Facade.Instance; } }

		public void SendNotification(string name, object body = null)
		{
			Facade.SendNotification(name, body);
		}
	}

	public class SimpleCommand : Notifier
	{
		public virtual void Execute(INotification notification) { }
	}

	public class Proxy : Notifier
	{
		public const string NAME = "Proxy";
		public Proxy(string proxyName = null) { ProxyName = proxyName ?? NAME; }
		public string ProxyName { get; private set; }
	}

	public class Mediator : Notifier
	{
		public const string NAME = "Mediator";
		public Mediator(string mediatorName = null, object viewComponent = null) { MediatorName = mediatorName ?? NAME; ViewComponent = viewComponent; }
		public string MediatorName { get; private set; }
		public object ViewComponent { get; set; }
		public virtual IList<string> ListNotificationInterests() { return new List<string>(); }
		public virtual void HandleNotification(INotification notification) { }
	}

	/// <summary>One command type per notification name (a new instance per notification), proxies and
	/// mediators by name; a notification reaches its command first, then the mediators interested in it.</summary>
	public class Facade
	{
		public static Facade Instance { get; private set; }
		readonly Dictionary<string, Type> commands = new Dictionary<string, Type>();
		readonly Dictionary<string, Proxy> proxies = new Dictionary<string, Proxy>();
		readonly Dictionary<string, Mediator> mediators = new Dictionary<string, Mediator>();
		readonly Dictionary<string, List<Mediator>> observers = new Dictionary<string, List<Mediator>>();

		protected Facade() { Instance = this; }

		public void RegisterCommand(string notificationName, Type commandType) { commands[notificationName] = commandType; }

		public void RegisterProxy(Proxy proxy) { proxies[proxy.ProxyName] = proxy; }

		public Proxy RetrieveProxy(string proxyName)
		{
			Proxy p;
			return proxies.TryGetValue(proxyName, out p) ? p : null;
		}

		/// <summary>A name already registered is ignored: the first mediator stays.</summary>
		public void RegisterMediator(Mediator mediator)
		{
			if (mediators.ContainsKey(mediator.MediatorName)) return;
			mediators[mediator.MediatorName] = mediator;
			foreach (string name in mediator.ListNotificationInterests())
			{
				List<Mediator> list;
				if (!observers.TryGetValue(name, out list)) observers[name] = list = new List<Mediator>();
				list.Add(mediator);
			}
		}

		public Mediator RetrieveMediator(string mediatorName)
		{
			Mediator m;
			return mediators.TryGetValue(mediatorName, out m) ? m : null;
		}

		/// <summary>Returns the mediator removed, or null when no mediator has that name.</summary>
		public Mediator RemoveMediator(string mediatorName)
		{
			Mediator m = RetrieveMediator(mediatorName);
			if (m == null) return null;
			mediators.Remove(mediatorName);
			foreach (List<Mediator> list in observers.Values) list.Remove(m);
			return m;
		}

		public void SendNotification(string name, object body = null)
		{
			INotification note = new Notification(name, body);
			Type command;
			List<Mediator> list;
			list = observers.TryGetValue(name, out list) ? new List<Mediator>(list) : null;
			if (commands.TryGetValue(name, out command)) ((SimpleCommand)Activator.CreateInstance(command, true)).Execute(note);
			if (list != null) foreach (Mediator m in list) m.HandleNotification(note);
		}
	}
}
