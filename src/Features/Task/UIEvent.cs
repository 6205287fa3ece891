namespace ty.game.events
{
	/// <summary>An event a control dispatches to its listeners: its type and what it carries.</summary>
	public class UIEvent
	{
		public string type;
		public object data;

		public UIEvent (string type, object data)
		{
			this.type = type;
			this.data = data;
		}
	}
}
