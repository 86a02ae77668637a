/*
 * Parses one framed block from a stream: a 32-bit size, the payload, then a 32-bit end marker,
 * where the size counts the payload plus both 32-bit fields. A size equal to the marker value
 * itself denotes a terminating block with no payload. The constructor parses at once, and the
 * properties expose the result.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

public class DataBlock
{
	public DataBlock(Stream stream)
	{
		LoadData( stream );
	}

	public int HeaderSize
	{
		get
		{
			return this.m_headerSize;
		}
	}

	public int DataSize
	{
		get
		{
			return this.m_dataSize;
		}
	}

	public byte[] Data
	{
		get
		{
			return this.m_data;
		}
	}

	public virtual int LoadData(Stream stream)
	{
		const int ENDFLAG = unchecked( (int)0xFF444E45 );

		BinaryReader br = new BinaryReader( stream );

		int readed = 0;

		// ヘッダーサイズ
		this.m_headerSize = br.ReadInt32();
		readed += Marshal.SizeOf(typeof(int));

		if ( this.m_headerSize == ENDFLAG )
		{
			// 終端ブロック
			this.m_data = new byte[0];
			this.m_dataSize = -1;

			return readed;
		}

		if ( this.m_headerSize < sizeof(int) * 2 )
		{
			throw new Exception( string.Format( "データブロックのサイズ指定が異常です headerSize = {0}", this.m_headerSize ) );
		}

		// The two 32-bit fields are excluded, so a header size of 208 yields 200 payload bytes,
		// and the size check above keeps this from going negative.
		int dataSize = this.m_headerSize - ( Marshal.SizeOf( typeof( int ) ) * 2 );
		this.m_data = br.ReadBytes( dataSize );
		this.m_dataSize = dataSize;
		readed += this.m_data.Length;

		int endflag = br.ReadInt32();
		if ( endflag != ENDFLAG )
		{
			throw new Exception( string.Format( "データブロックに終端符号が付与されていません flag = {0}", endflag ) );
		}
		readed += Marshal.SizeOf( typeof( int ) );

		return readed;
	}

	private byte[] m_data = new byte[0];
	private int m_dataSize = -1;
	private int m_headerSize = -1;
}
