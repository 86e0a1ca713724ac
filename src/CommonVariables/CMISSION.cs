/*
 * Holds one row of the mission table: eighteen values that CNMB_MISSION.Open_File reads in field
 * order 0 to 17 and stores through these properties. Each property only gets or sets its private
 * field with no checks, so any value the file holds is kept as is. CNMB_MISSION.ResetGoal writes 0
 * into Goal for every loaded row.
 */
namespace CommonVariables
{
	public class CMISSION : CDATA
	{
		/// <summary>
		/// Field 0 of each row, a 32-bit int, and the only value the loader overwrites after
		/// loading, through ResetGoal.
		/// </summary>
		public int Goal
		{
			get
			{
				return this.goal;
			}
			set
			{
				this.goal = value;
			}
		}

		public int Id
		{
			get
			{
				return this.id;
			}
			set
			{
				this.id = value;
			}
		}

		/// <summary>
		/// Field 2; like DataCreate (3), DataMode (6), DataUpdown (9), DataAthnat (14) and
		/// DescKorean (15), it is read as a length-prefixed UTF-8 string.
		/// </summary>
		public string DataEvent
		{
			get
			{
				return this.data_event;
			}
			set
			{
				this.data_event = value;
			}
		}

		public string DataCreate
		{
			get
			{
				return this.data_creat;
			}
			set
			{
				this.data_creat = value;
			}
		}

		public int DataCreateValue
		{
			get
			{
				return this.data_creatvalue;
			}
			set
			{
				this.data_creatvalue = value;
			}
		}

		public int DataPercent
		{
			get
			{
				return this.data_percent;
			}
			set
			{
				this.data_percent = value;
			}
		}

		public string DataMode
		{
			get
			{
				return this.data_mode;
			}
			set
			{
				this.data_mode = value;
			}
		}

		public int DataType
		{
			get
			{
				return this.data_type;
			}
			set
			{
				this.data_type = value;
			}
		}

		/// <summary>
		/// Field 8 and the only floating-point value in the row, read with ReadDouble as 8 bytes
		/// instead of the 4 of the int fields.
		/// </summary>
		public double DataValue
		{
			get
			{
				return this.data_value;
			}
			set
			{
				this.data_value = value;
			}
		}

		public string DataUpdown
		{
			get
			{
				return this.data_updown;
			}
			set
			{
				this.data_updown = value;
			}
		}

		/// <summary>
		/// Fields 10 to 13 are four consecutive ints: this one and the three that follow.
		/// </summary>
		public int DataSucessitemFirst
		{
			get
			{
				return this.data_successitem_first;
			}
			set
			{
				this.data_successitem_first = value;
			}
		}

		public int DataSucessitemRetry
		{
			get
			{
				return this.data_successitem_retry;
			}
			set
			{
				this.data_successitem_retry = value;
			}
		}

		public int DataSucesssFirst
		{
			get
			{
				return this.data_successes_first;
			}
			set
			{
				this.data_successes_first = value;
			}
		}

		public int DataSucesssRetry
		{
			get
			{
				return this.data_successes_retry;
			}
			set
			{
				this.data_successes_retry = value;
			}
		}

		public string DataAthnat
		{
			get
			{
				return this.data_athnat;
			}
			set
			{
				this.data_athnat = value;
			}
		}

		public string DescKorean
		{
			get
			{
				return this.desc_korean;
			}
			set
			{
				this.desc_korean = value;
			}
		}

		public int DataStaminaCost
		{
			get
			{
				return this.data_stamina_cost;
			}
			set
			{
				this.data_stamina_cost = value;
			}
		}

		/// <summary>
		/// Field 17, the last one read for each row; DescKorean (15) and DataStaminaCost (16) come
		/// just before it.
		/// </summary>
		public int DataIcon
		{
			get
			{
				return this.data_icon;
			}
			set
			{
				this.data_icon = value;
			}
		}

		private int goal;

		private int id;

		private string data_event;

		private string data_creat;

		private int data_creatvalue;

		private int data_percent;

		private string data_mode;

		private int data_type;

		private double data_value;

		private string data_updown;

		private int data_successitem_first;

		private int data_successitem_retry;

		private int data_successes_first;

		private int data_successes_retry;

		private string data_athnat;

		private int data_stamina_cost;

		private int data_icon;

		private string desc_korean;
	}
}
