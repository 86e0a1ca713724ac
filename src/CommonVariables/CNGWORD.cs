/*
 * One row of two strings, filled by CNMB_NGWORD.Open_File: field 0 goes to Korean and field 1 to
 * English.
 */
namespace CommonVariables
{
	public class CNGWORD : CDATA
	{
		public string Korean
		{
			get
			{
				return this.korean;
			}
			set
			{
				this.korean = value;
			}
		}

		public string English
		{
			get
			{
				return this.english;
			}
			set
			{
				this.english = value;
			}
		}

		private string korean;

		private string english;
	}
}
