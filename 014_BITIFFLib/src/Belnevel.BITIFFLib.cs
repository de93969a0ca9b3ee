/*
 * Declares the delegates and enumerations used to exchange progress notifications and option
 * values with the TIFF library. The cut, merge and split progress delegates all share one
 * signature. The URL delegates report a finished download or image load. The enums fix the numeric
 * codes for text flags, byte order, compression, fill order, open mode and tag type.
 */
namespace BITIFFLib {
	using System;
	using System.Runtime.InteropServices;
	
	
	/// <summary>
	/// Progress counts arrive as Int16, so neither value can exceed 32767.
	/// </summary>
	[ComVisibleAttribute(false)]
	public delegate void _DBITiffEvents_CutProgressEventHandler(System.Int16 nTotalNumberOfImages, System.Int16 nCurrentImage);
	
	[ComVisibleAttribute(false)]
	public delegate void _DBITiffEvents_MergeProgressEventHandler(System.Int16 nTotalNumberOfImages, System.Int16 nCurrentImage);
	
	[ComVisibleAttribute(false)]
	public delegate void _DBITiffEvents_SplitProgressEventHandler(System.Int16 nTotalNumberOfImages, System.Int16 nCurrentImage);
	
	[ComVisibleAttribute(false)]
	public delegate void _DBITiffEvents_URLDownloadImageFileCompleteEventHandler();
	
	[ComVisibleAttribute(false)]
	public delegate void _DBITiffEvents_URLLoadImageCompleteEventHandler(System.Int64 hDIB);
	
	/// <summary>
	/// Each value is a distinct power of two, so flags combine with bitwise OR, e.g.
	/// tifafTextItalic | tifafTextBold gives 6.
	/// </summary>
	public enum enumAsciiFlags {
		
		tifafMeasureInch = 1,
		
		tifafTextItalic = 2,
		
		tifafTextBold = 4,
		
		tifafMeasureMeter = 8,
	}
	
	/// <summary>
	/// A cast from int yields a named member only for exactly 18761 or 19789.
	/// </summary>
	public enum enumByteOrder {
		
		tifboLowToHigh = 18761,
		
		tifboHighToLow = 19789,
	}
	
	public enum enumCCITTCompression {
		
		tifCcittNoComp = 0,
		
		tifCcittG31dNoEol = 1,
		
		tifCcittG31dEol = 2,
		
		tifCcittG32d = 3,
		
		tifCcittG4 = 4,
	}
	
	/// <summary>
	/// Numbering starts at 201, so the default value 0 matches no member.
	/// </summary>
	public enum enumCompressionTypes {
		
		TCOMP_NOCOMP = 201,
		
		TCOMP_PACKBITS = 202,
		
		TCOMP_LZW = 203,
		
		TCOMP_LZW_DIFF = 204,
		
		TCOMP_CCITTG2 = 205,
		
		TCOMP_CCITTG31D = 206,
		
		TCOMP_CCITTG32D = 207,
		
		TCOMP_CCITTG4 = 208,
		
		TCOMP_JPEG = 209,
	}
	
	public enum enumFillOrder {
		
		tiffoNormal = 1,
		
		tiffoReverse = 2,
	}
	
	/// <summary>
	/// Value 1 is skipped, so casting 1 produces an unnamed mode.
	/// </summary>
	public enum enumOpenModes {
		
		tifomRead = 0,
		
		tifomAppend = 2,
		
		tifomCreate = 3,
	}
	
	public enum enumTagTypes {
		
		tifttUnknown = 0,
		
		tifttByte = 1,
		
		tifttAscii = 2,
		
		tifttShort = 3,
		
		tifttLong = 4,
		
		tifttRational = 5,
	}
}
