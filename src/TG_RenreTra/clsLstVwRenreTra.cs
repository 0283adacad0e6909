using System;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;

namespace TG_RenreTra
{
	/// <summary>
	/// Sorts the sensor overview by rewriting cell texts into sortable strings, sorting, and
	/// rewriting them back, so the comparer itself only compares text.
	/// </summary>
	class clsLstVwRenreTra
	{
		private ListView lv;
		public ListViewColumnSorter lvCS;
		/// <summary>
		/// Appended between a cell value and its secondary sort key; it sorts below printable
		/// characters, so the cell value decides first and the location:label index only breaks
		/// ties.
		/// </summary>
		const char cSep2nd	= '\x001';				// unit separator ASCII
		/// <summary>
		/// Stands for an original '*' of a label or location while its '-' are shown as '*' for
		/// sorting, so that the revert gives both back. The full-width asterisk compares like '*',
		/// and no label read from the scx file (one byte a character) holds it.
		/// </summary>
		const char cAsterisk	= '\uFF0A';


		[Conditional("DEBUG")] private void dbg(string s)
		{
		}

		public clsLstVwRenreTra(ListView _lv)
		{
			lv		= _lv;
			clsSmooth.DoubleBuffering(lv, true);

			lvCS	= new ListViewColumnSorter();
			lv.ListViewItemSorter		= lvCS;
		}

		///<summary>
		///This routine converts any TG limit to a normal form for alphabetical sort.<br />
		///Any limit from TG has the form: +|- number unit .<br />
		///This results in a sorted string in the form = s + nnnn.n + ' ' + u .<br />
		///where s is the significance < | = | > 0, (1 char),<br />
		///nnnn.n the absolute value, digits inverted for negative values,<br />
		///u the unit.
		///</summary>
		private string normTGLim(string sVal)
		{
			// A well-formed limit is exactly "number unit"; anything else gets a prefix that puts
			// it after all limits when ascending and before them when descending.
			string[] parts	= sVal.Split(' ');

			if(parts.Length != 2)
			{
				if(lvCS.SortOrder == SortOrder.Ascending)
				{
					if(string.IsNullOrEmpty(sVal))
						return "Z";
					return "§" + sVal;
				}
				return "!" + sVal;
			}

			string num	= parts[0];

			// Only the leading sign is dropped; the sign is re-encoded as the first character
			// below.
			if(num[0] == '±' || num[0] == '+')		// ± here only in case error, ±0.0 = error indicator at start
				num		= num.Substring(1);

			float	fVal;
			try
			{
				fVal	= Convert.ToSingle(num);
			} catch(Exception)
			{
				// An unparsable value ("Sensor FAIL") is placed like the other non-limit values;
				// the revert step strips the prefix again.
				return (lvCS.SortOrder == SortOrder.Ascending ? "§" : "!") + sVal;
			}

			string	ret;
			// Negative digits are mapped 0 to J, 9 to A, so larger magnitudes sort first: -12.0
			// becomes "<JJIH.J C" for unit C, which sorts before -3.0 as "<JJJG.J C".
			if(fVal < 0d)
			{
				ret		= '<' + fVal.ToString("0000.0").Replace("-", String.Empty);
				ret		= ret.Replace("0", "J");
				ret		= ret.Replace("1", "I");
				ret		= ret.Replace("2", "H");
				ret		= ret.Replace("3", "G");
				ret		= ret.Replace("4", "F");
				ret		= ret.Replace("5", "E");
				ret		= ret.Replace("6", "D");
				ret		= ret.Replace("7", "C");
				ret		= ret.Replace("8", "B");
				ret		= ret.Replace("9", "A");
				ret		+= " " + parts[1];									// the unit keeps its digits
			}
			else if(fVal == 0d)
				ret		= '=' + fVal.ToString("0000.0") + " " + parts[1];
			else
				ret		= '>' + fVal.ToString("0000.0") + " " + parts[1];

			return ret;
		}

		///<summary>
		///Reverts normTGLim.
		///Adds '-', '±' resp. '+' to numbers according to the prefix,
		///inverted digits of negative limits are turned back.
		///</summary>
		private string normTGLimRevert(string sVal)
		{
			string[] parts = sVal.Split(' ');
			// Pairs with the prefixed non-limit values from normTGLim, dropping the single "§",
			// "!" or "Z" character.
			if(parts.Length != 2)
				return sVal.Substring(1);										// skip first char there

			string ret		= string.Empty;
			string number	= parts[0];

			char  prefix	= number[0];
			bool  bMinus	= false;
			switch(prefix)
			{
				case '<': ret += '-'; bMinus = true; break;
				case '=': ret += '±'; break;
				case '>': ret += '+'; break;
			}

			number			= number.Substring(1);
			// Leading padding is removed; for negatives the pad digit is J because the digits are
			// still inverted here.
			if(!bMinus)
				number		= number.TrimStart('0');
			else
				number		= number.TrimStart('J');

			// Trimming "0000.5" leaves ".5", so one zero is restored in front of the separator.
			if(number[0] == ',' || number[0] == '.')			// fractions, do not skip the '0'
			{
				if(!bMinus)
					number = '0' + number;
				else
					number = 'J' + number;
			}

			if(bMinus)
			{
				number		= number.Replace('J', '0');
				number		= number.Replace('I', '1');
				number		= number.Replace('H', '2');
				number		= number.Replace('G', '3');
				number		= number.Replace('F', '4');
				number		= number.Replace('E', '5');
				number		= number.Replace('D', '6');
				number		= number.Replace('C', '7');
				number		= number.Replace('B', '8');
				number		= number.Replace('A', '9');
			}

			ret				= ret + number + ' ' + parts[1];					// add unit, and print

			return ret;
		}

		/// <summary>
		/// Gives each status symbol a fixed three-character rank so the symbol column sorts by
		/// severity, not alphabetically; unknown symbols come last with "99-". The revert for
		/// column 0 relies on this prefix being exactly three characters.
		/// </summary>
		private string statSymbToPrio(string s)
		{
			s	= s.Split('|')[0].Trim();

			switch(s)
			{
				case "dis":	 return "00-";
				case "G":	 return "01-";
				case "Ylo":	 return "02-";
				case "Yhi":	 return "03-";
				case "Rlo":	 return "04-";
				case "Rhi":	 return "05-";
				case "E":	 return "06-";
				case "nf":	 return "07-";
				case "OLD":	 return "08-";
				case "n/a":  return "09-";
				default:	 return "99-";
			}
		}

		private string get2ndSortPrefix(string lbl, string loc)
		{
			// The key is location, a colon, then label, matching the order used for the secondary
			// sort list.
			int ix	= GSTstov.GetIndexFromLst2ndSort(loc + ":" + lbl);

			// Inverting keeps ties in the same location/label order whichever direction the main
			// column sorts; ix must stay within 0 to 1000 for this to stay positive.
			if(lvCS.SortOrder == SortOrder.Descending)
				ix		= 1000 - ix;													// inverse order (index), desc low:e.g. ix = 0, will be: 1000-0 = 1000
																						// desc high:e.g. ix = 900, will be: 1000-900 = 100

			return cSep2nd + ix.ToString().PadLeft(5, '0');
		}

		///<summary>
		/// Prepares column contents as sort parameter to act on lvCS.compares for each item<br />
		/// Called with mode = 1, the sorted contents are shown in the list,<br />
		/// called with mode = 0, the original contents are shown in the list.<br />
		/// The preparing is done before sorting, then called with mode 0 after sorting,
		/// to show the original contents instaed preparation results.
		///</summary>
		private void MakeSymbolColumnSortable(int col, int mode)
		{
			// Every mode 1 branch except the label column appends cSep2nd, and the matching mode 0
			// branch cuts at it; adding a column means keeping both branches in step, or IndexOf
			// returns -1 and Substring throws.
			if(mode == 1)																// only the symbol columns shall be processed for sorting
			{																			// so, check firt the column
				switch(col)
				{
					case 0:																// Symbol column,
																						// we transform the meaning to an alphabetically sortable string,
																						// in the list (view) we first cut the added sortable string.
						foreach(ListViewItem i in lv.Items)
						{
							string s = i.SubItems[col].Text;
							s				= statSymbToPrio(s) + s;
							i.SubItems[col].Text = s + get2ndSortPrefix(i.SubItems[1].Text, i.SubItems[2].Text);
						}
						break;

					case 1:																// Label column,
						// '-' becomes '*' so hyphenated labels compare in a different position;
						// an original '*' is kept as cAsterisk, and mode 0 swaps both back.
						foreach(ListViewItem i in lv.Items)
						{
							i.SubItems[col].Text = i.SubItems[col].Text.Replace('*', cAsterisk).Replace('-', '*');
						}
						break;

					case 2:																// Location column,
						foreach(ListViewItem i in lv.Items)
						{
							string s					= i.SubItems[col].Text;
							s									= s.Replace('*', cAsterisk).Replace('-', '*');
							i.SubItems[col].Text = s + get2ndSortPrefix(i.SubItems[1].Text, i.SubItems[2].Text);
						}
						break;

					case 3:																// Date Time column,
						foreach(ListViewItem i in lv.Items)
						{
							string s					= i.SubItems[col].Text;
							// "n/a" is kept as is; only real dates are converted to the sortable
							// form and back.
							if(!s.Equals("n/a"))
							{
								s							= GST.DTreadableToDTsort(s);		// make DT sortable
																						// get 2nd sort
								i.SubItems[col].Text		= s + get2ndSortPrefix(i.SubItems[1].Text, 
																		   i.SubItems[2].Text);
							}
							else
							{
								i.SubItems[col].Text		= s + get2ndSortPrefix(i.SubItems[1].Text, 
																		   i.SubItems[2].Text);
							}
						}
						break;

					case 4:
					case 5:
					case 6:
					case 7:
					case 8:
						foreach(ListViewItem i in lv.Items)
						{
							string s					= i.SubItems[col].Text;
							s							= normTGLim(s);
							i.SubItems[col].Text		= s + get2ndSortPrefix(i.SubItems[1].Text, i.SubItems[2].Text);
						}
						break;
					case 9:
					case 10:
					case 11:
						foreach(ListViewItem i in lv.Items)
						{
							i.SubItems[col].Text = i.SubItems[col].Text + get2ndSortPrefix(i.SubItems[1].Text, i.SubItems[2].Text);
						}
						break;
					case 12:															// IP address column,
						foreach(ListViewItem i in lv.Items)
						{
							string s				= i.SubItems[col].Text;
							s						= GST.normIP(s, false);
							i.SubItems[col].Text = s + get2ndSortPrefix(i.SubItems[1].Text, i.SubItems[2].Text);
						}
						break;
				}
			}
			else																// mode = 0
			{																	// the view contents are back to the original

				switch(col)
				{
					case 0:																// Symbol column, Symbols in list view is
						foreach(ListViewItem i in lv.Items)								// as found in config files, after their transformation
						{																// for sorting. Since if user clicks again on the same column
							string s			= i.SubItems[col].Text;					// sorting is now done by the transformed symbol
							// Removes both the three-character rank from statSymbToPrio and the
							// secondary key after cSep2nd.
							i.SubItems[col].Text = s.Substring(3, s.IndexOf(cSep2nd) - 3);
						}
						break;

					case 1:																// Label column.
						foreach(ListViewItem i in lv.Items)
						{
							i.SubItems[col].Text = i.SubItems[col].Text.Replace('*', '-').Replace(cAsterisk, '*');
						}
						break;

					case 2:																// Location column.
						foreach(ListViewItem i in lv.Items)
						{
							string s				= i.SubItems[col].Text;
							s						= s.Replace('*', '-').Replace(cAsterisk, '*');
							i.SubItems[col].Text = s.Substring(0, s.IndexOf(cSep2nd));
						}
						break;

					case 3:																// Date Time column,
						foreach(ListViewItem i in lv.Items)
						{
							string s			= i.SubItems[col].Text;
							s					= s.Substring(0, s.IndexOf(cSep2nd));
							if(!s.Equals("n/a"))
							{
								s				= GST.DTsortToDTreadable(s);
							}
							i.SubItems[col].Text = s;
						}
						break;

					case 4:
					case 5:
					case 6:
					case 7:
					case 8:
						foreach(ListViewItem i in lv.Items)
						{
							string s			= i.SubItems[col].Text;
							s					= s.Substring(0, s.IndexOf(cSep2nd));
							i.SubItems[col].Text = normTGLimRevert(s);
						}
						break;

					case 9:
					case 10:
					case 11:
						foreach(ListViewItem i in lv.Items)
						{
							string	s	= i.SubItems[col].Text;
							i.SubItems[col].Text = s.Substring(0, s.IndexOf(cSep2nd));
						}
						break;

					case 12:															// IP address column,
						foreach(ListViewItem i in lv.Items)
						{
							string	s	= i.SubItems[col].Text;
							s			= s.Substring(0, s.IndexOf(cSep2nd));
							i.SubItems[col].Text = GST.normIP(s, true);
						}
						break;
				}
			}
		}

		public string SortColumnCore(int colNo, bool toggleOrder = true)
		{
			GST.ptrWait();

			// Clicking the current column again flips the direction; a new column keeps the
			// previous direction.
			if((colNo == lvCS.SortColumn) & toggleOrder)
			{
				if(lvCS.SortOrder == SortOrder.Ascending)
					lvCS.SortOrder		= SortOrder.Descending;
				else
					lvCS.SortOrder		= SortOrder.Ascending;
			}
			else
			{
				lvCS.SortColumn		= colNo;
			}

			// The texts must be restored after sorting, since the sortable form would otherwise be
			// shown in the list and transformed again on the next click.
			MakeSymbolColumnSortable(colNo, 1);
			lv.Sort();
			MakeSymbolColumnSortable(colNo, 0);						// return original string to the cells, whithout the meaning to sort

			GST.ptrNorm();

			return lv.Columns[colNo].Text + " / " + lvCS.SortOrder.ToString();
		}
	}
}
