/*
 * Pairs a display code with a key. ToString returns the code, so a list box shows the code while
 * callers read the key.
 */
using System;

namespace Velneto.RISr2.velvoNor.MgmtRpts
{
	public class lbItems
	{
		private string _code;
		private string _key;

		public lbItems(string code, string key)
		{
			_code = code;
			_key = key;
		}
		
		public override String ToString()
		{
			return _code;
		}

		public string key
		{		
			get
			{
				return _key;
			}
		}

		public string code
		{
			get
			{
				return _code;
			}
		}

	}
}
