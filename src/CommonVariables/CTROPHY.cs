/*
 * Holds one row of the trophy table: eight ints that CNMB_TROPHY.Open_File reads in declaration
 * order, Goal first and Point last, each stored through a plain get/set with no checks.
 */
namespace CommonVariables
{
		public class CTROPHY : CDATA
		{
				/// <summary>
				/// Field 0; CNMB_TROPHY.ResetGoal sets it to 0 for every loaded row and leaves the
				/// other fields as they are.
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

				public int Title
				{
						get
						{
								return this.title;
						}
						set
						{
								this.title = value;
						}
				}

				public int Before_desc
				{
						get
						{
								return this.before_desc;
						}
						set
						{
								this.before_desc = value;
						}
				}

				public int After_desc
				{
						get
						{
								return this.after_desc;
						}
						set
						{
								this.after_desc = value;
						}
				}

				public int Pp_id_qa
				{
						get
						{
								return this.pp_id_qa;
						}
						set
						{
								this.pp_id_qa = value;
						}
				}

				/// <summary>
				/// Field 6, read right after Pp_id_qa; the two are separate ints, and neither is
				/// derived from the other.
				/// </summary>
				public int Pp_id_real
				{
						get
						{
								return this.pp_id_real;
						}
						set
						{
								this.pp_id_real = value;
						}
				}

				public int Point
				{
						get
						{
								return this.point;
						}
						set
						{
								this.point = value;
						}
				}

				private int goal;

				private int id;

				private int title;

				private int before_desc;

				private int after_desc;

				private int pp_id_qa;

				private int pp_id_real;

				private int point;
		}
}
