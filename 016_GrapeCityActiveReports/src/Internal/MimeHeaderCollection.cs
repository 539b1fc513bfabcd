/*
 * Keeps an ordered, non-generic list of MIME headers that allows duplicate names, with lookup
 * either by case-insensitive name or by the full rendered line "Name: Value\r\n". The array and
 * collection constructors and the array Add skip null entries, while the single-header Add and the
 * index setter store whatever they are given. ToString joins each header's rendered line in
 * insertion order, producing a header block that can be written out directly.
 */
using System;
using System.Collections;

namespace GrapeCity.ActiveReports.Internal
{
	internal class MimeHeaderCollection: IEnumerable,ICollection
	{
		private ArrayList headers=new ArrayList();
		public MimeHeaderCollection()
		{

		}
		public MimeHeaderCollection(MimeHeader header)
		{
			headers.Add(header);
		}
		public MimeHeaderCollection(MimeHeader[] headers)
		{
			foreach ( MimeHeader header in headers )
				if ( header != null )
					this.headers.Add(header);
		}
		public MimeHeaderCollection(MimeHeaderCollection headers)
		{
			foreach ( MimeHeader header in headers )
				if ( header != null )
					this.headers.Add(header);
		}

		public void Clear()
		{
			headers.Clear();
		}
		public int Count
		{
			get
			{
				return headers.Count;
			}
		}
		public MimeHeader this[int index]
		{
			get
			{
				return (MimeHeader)headers[index];
			}
			set
			{
				headers[index]=value;
			}
		}
		/// <summary>
		/// Returns the first header whose name matches case-insensitively, or null when none does,
		/// so later headers with the same name cannot be reached through this indexer.
		/// </summary>
		public MimeHeader this[string headerName]
		{
			get
			{
				foreach ( MimeHeader header in headers )
				{
					if ( string.Compare(header.Name,headerName,true)==0 )
						return header;
				}
				return null;
			}
		}
		#region IEnumerable Members

		public IEnumerator GetEnumerator()
		{
			return headers.GetEnumerator();
		}

		#endregion
		public int Add(MimeHeader header)
		{
			return headers.Add(header);
		}
		public int Add(MimeHeader[] headers)
		{
			foreach ( MimeHeader header in headers )
				if ( header != null )
					this.headers.Add(header);
			return this.headers.Count;
			
		}
		public int IndexOf(MimeHeader header)
		{
			return headers.IndexOf(header);
		}
		/// <summary>
		/// Compares against the whole rendered line including its trailing CRLF, so "Subject: Hi"
		/// without "\r\n" never matches; null or empty input yields -1.
		/// </summary>
		public int IndexOf(string fullHeader,bool ignoreCase)
		{
			if ( fullHeader==null || fullHeader=="")
				return -1;
			int index=0;
			foreach ( MimeHeader header in this )
			{
				if ( string.Compare( fullHeader,header.ToString() ,ignoreCase==true)==0 )
					return index;
				index ++;
			}
			return -1;
		}
		public void Remove(MimeHeader header)
		{
			headers.Remove(header);
		}
		/// <summary>
		/// Out-of-range indexes, including the -1 from an unsuccessful IndexOf, are ignored without
		/// error; Remove(string, bool) relies on this when the header is absent.
		/// </summary>
		public void RemoveAt(int index)
		{
			if ( index <0 || index >= headers.Count)
				return ;
			headers.RemoveAt(index);

		}
		public bool Exists(string fullHeader,bool ignoreCase)
		{
			if( fullHeader==null || fullHeader=="")
				return false;
			foreach ( object header in this)
				if ( string.Compare( header.ToString(), fullHeader ,ignoreCase)==0)
					return true;
			return false;
		}
		public bool Exists(MimeHeader header)
		{
			return headers.Contains(header);
		}
		/// <summary>
		/// Matches are gathered first and removed afterwards because removing from the ArrayList
		/// during the foreach would invalidate its enumerator.
		/// </summary>
		public void RemoveAll(string name,bool ignoreCase)
		{
			ArrayList removeList=new ArrayList();
			foreach(MimeHeader existingHeader in this)
			{
				if(string.Compare(name,existingHeader.Name,ignoreCase)==0)
					removeList.Add(existingHeader);
			}
			foreach ( MimeHeader existingHeader in removeList )
				this.headers.Remove(existingHeader);
		}
		public void Remove(string fullHeader,bool ignoreCase)
		{
			RemoveAt(IndexOf(fullHeader,ignoreCase));
		}
		public override string ToString()
		{
			string ret="";
			foreach ( MimeHeader header in this)
			{
				ret+=header.ToString();
			}
			return ret;
		}
		#region ICollection Members

		public void CopyTo(Array array, int index)
		{
			headers.CopyTo(array,index);
		}

		public bool IsSynchronized
		{
			get { return headers.IsSynchronized; }
		}

		public object SyncRoot
		{
			get { return headers.SyncRoot; }
		}

		#endregion
	}
}
