/*
 * Base for the table loaders. It owns the list of loaded rows, a file name and a field count, and
 * leaves reading and drawing to subclass overrides of Open_File and GUI_Draw_Data; the subclass
 * constructors set m_nFieldCount and m_eFileType.
 */
using CommonVariables;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace PelveTor
{
	public abstract class CNMB : System.IDisposable
	{
		public CNMB()
		{
			this.m_Container = new List<CDATA>();
			if (this.m_Container == null)
			{
				return;
			}
			this.m_sFileName = string.Empty;
			this.m_nFieldCount = 0;
			this.m_eFileType = ENUM_FILETYPE.EFT_NONE;
		}

		/// <summary>
		/// Ignores type_, and keeps the old name when fileName is null or has two characters or
		/// fewer; Set_FileName works the same way.
		/// </summary>
		public void Set_Connection(ENUM_FILETYPE type_, string fileName)
		{
			if (fileName == null || fileName.Length <= 2)
			{
				return;
			}
			this.m_sFileName = fileName;
		}

		public void Set_FileName(ENUM_FILETYPE type_, string fileName)
		{
			if (fileName == null || fileName.Length <= 2)
			{
				return;
			}
			this.m_sFileName = fileName;
		}

		public void Dispose()
		{
			this.m_Container.Clear();
			// After this, m_Container is null.
			this.m_Container = null;
			GC.SuppressFinalize(this);
		}

		public virtual bool Open_File(BinaryReader reader)
		{
			return true;
		}

		public string Get_FileName()
		{
			return this.m_sFileName;
		}

		public int Get_FieldCount()
		{
			return this.m_nFieldCount;
		}

		public virtual void GUI_Draw_Data()
		{
		}

		public List<CDATA> m_Container;

		public ENUM_FILETYPE m_eFileType;

		protected int m_nFieldCount;

		protected string m_sFileName;
	}
}
