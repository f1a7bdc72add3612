/// <summary>
/// Pairs a sender object with a text, the payload Messenger hands to subscribed handlers.
/// </summary>
public class Message
{
	public object sender;

	public string text;

	public Message(object sender, string text)
	{
		this.sender = sender;
		this.text = text;
	}
}
