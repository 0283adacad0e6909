/*
 * Returns five text properties by numeric id, 1 to 5, for the Parser's ITestable lookup; any other
 * id throws PropertyNotFoundException, and so does every integer request.
 */
using Parser;

public class Element : ITestable
{
	public string Label { get; set; }
	public string Location { get; set; }
	public string Description { get; set; }
	public string Source { get; set; }
	public string IPAddress { get; set; }

	public string GetString(int id)
	{
		switch(id)
		{
			case 1:	return Label;
			case 2:	return Location;
			case 3:	return Description;
			case 4:	return Source;
			case 5:	return IPAddress;
			default:	throw new PropertyNotFoundException();
		}
	}

	public int GetInteger(int id)
	{
		throw new PropertyNotFoundException();
	}
}
