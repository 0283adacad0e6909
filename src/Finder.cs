/*
 * Maps property names and their English and German aliases to the ids that Element.GetString
 * reads, and marks every one of them as a string. Matching is exact and case-sensitive.
 */
using Parser;

public class Finder : IPropertyFinder
{
	public int GetId(string name, out bool isString)
	{
		isString = false;
		switch(name)
		{
			case "LBL":
			case "LABEL":
			case "NAME":
				isString = true;
				return 1;
			case "LOC":
			case "LOCATION":
			case "ORT":
				isString = true;
				return 2;
			case "DESCR":
			case "DESCRIPTION":
			case "BESCHR":
			case "BESCHREIBUNG":
				isString = true;
				return 3;
			case "SRC":
			case "SOURCE":
			case "QUELLE":
				isString = true;
				return 4;
			case "IP":
			case "IPADDR":
			case "IP-ADDR":
			case "IPADDRESS":
			case "IP-ADDRESS":
			case "IP-ADRESSE":
			case "IPADRESSE":
				isString = true;
				return 5;
			default:
				// An unknown name, an empty string or null ends up here and throws, with the
				// supported names listed in the message.
				throw new PropertyNotFoundException("Property " + name + " is not supported.\r\n" +
													"Supported are:\r\n" +
													"LABEL (or LBL or NAME]\r\n" +
													"LOCATION (or LOC or ORT)\r\n" +
													"DESCRIPTION (or DESCR or BESCHREIBUNG or BESCHR)\r\n" +
													"SOURCE (or SRC or QUELLE)\r\n" +
													"IP-ADDRESS (or IP or IP-ADRESSE)");
		}
	}
}
