/*
 * Mirrors the Win32 LOGFONTW fields in a managed class, so a native font description can be copied
 * in, compared and turned into a System.Drawing.Font. The pointer constructor fills every field
 * through FromLOGFONT, while the parameterless one leaves numbers zero and the face name null.
 * Equality compares most LOGFONT fields and treats "Microsoft" and "MS" in face names alike.
 */
using Microsoft.VisualC;
using Microsoft.VisualC.MFC;
using System;
using System.Drawing;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
internal partial class SDotNetFont : IEquatable<SDotNetFont>
{
	public int lfHeight;

	public int lfWidth;

	public int lfEscapement;

	public int lfOrientation;

	public int lfWeight;

	public byte lfItalic;

	public byte lfUnderline;

	public byte lfStrikeOut;

	public byte lfCharSet;

	public byte lfOutPrecision;

	public byte lfClipPrecision;

	public byte lfQuality;

	public byte lfPitchAndFamily;

	/// <summary>
	/// Marshals as an inline 32-character buffer, the same width that FromLOGFONT scans.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
	public string lfFaceName;

	public unsafe SDotNetFont(tagLOGFONTW* source)
	{
		FromLOGFONT(source);
	}

	public SDotNetFont()
	{
	}

	/// <summary>
	/// Hashing only the face name, with "Microsoft" swapped for "MS" as FieldsMatch does, keeps
	/// equal fonts in the same bucket. Fonts without a face name fall back to reference identity.
	/// </summary>
	public override int GetHashCode()
	{
		if (!string.IsNullOrEmpty(lfFaceName))
		{
			return lfFaceName.Replace("Microsoft", "MS").GetHashCode();
		}
		return base.GetHashCode();
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public virtual bool Equals(SDotNetFont rhs)
	{
		if (object.ReferenceEquals(this, rhs))
		{
			return true;
		}
		if (object.ReferenceEquals(rhs, null))
		{
			return false;
		}
		return FieldsMatch(rhs);
	}

	/// <summary>
	/// Returns null instead of throwing, because any failure is caught, including the Font
	/// constructor rejecting a zero or infinite size. If no device context is obtained, the size
	/// stays at 10 points.
	/// </summary>
	public unsafe Font ToFont(nk* pControl)
	{
		try
		{
			FontStyle style = FontStyle.Regular;
			float emSize = 10f;
			CDC* dC = Module1.zin((CWnd*)pControl);
			if (dC != null)
			{
				// Converts height from device units to points. With lfHeight -16 and a divisor of
				// 96 from Module1.zim, 16 × 72 / 96 gives 12 points. A zero divisor gives
				// infinity, which the Font constructor rejects.
				double scaledHeight = (double)Math.Abs(lfHeight) * 72.0;
				double points = scaledHeight / (double)Module1.zim(dC, 90);
				emSize = (float)points;
				// The context goes back through Module1.zil only after zim has been read from it.
				Module1.zil((CWnd*)pControl, dC);
				dC = null;
			}
			// Weights of 700 and above count as bold; 699 stays regular.
			if (lfWeight >= 700)
			{
				style = FontStyle.Bold;
			}
			if (lfItalic != 0)
			{
				// Italic, underline and strikeout combine with bold into a single style mask.
				style |= FontStyle.Italic;
			}
			if (lfStrikeOut != 0)
			{
				style |= FontStyle.Strikeout;
			}
			if (lfUnderline != 0)
			{
				style |= FontStyle.Underline;
			}
			// lfCharSet becomes the GDI character set, and the final false means the name is not
			// taken as a vertical font.
			return new Font(lfFaceName, emSize, style, GraphicsUnit.Point, lfCharSet, false);
		}
		catch (Exception)
		{
			return null;
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	protected bool FieldsMatch(SDotNetFont rhs)
	{
		// Both face names must be non-empty, so two fonts with empty names match only by
		// reference. Output precision, clip precision, quality and pitch-and-family are not
		// compared.
		if (!string.IsNullOrEmpty(lfFaceName) && !string.IsNullOrEmpty(rhs.lfFaceName) && lfCharSet == rhs.lfCharSet && lfEscapement == rhs.lfEscapement && lfHeight == rhs.lfHeight && lfItalic == rhs.lfItalic && lfOrientation == rhs.lfOrientation && lfStrikeOut == rhs.lfStrikeOut && lfUnderline == rhs.lfUnderline && lfWeight == rhs.lfWeight && lfWidth == rhs.lfWidth)
		{
			// An exact, case-sensitive match needs no replacement.
			if (string.Equals(lfFaceName, rhs.lfFaceName))
			{
				return true;
			}
			// For example, "Microsoft Sans Serif" and "MS Sans Serif" both become "MS Sans Serif"
			// and match.
			string faceName = lfFaceName.Replace("Microsoft", "MS");
			string otherFaceName = rhs.lfFaceName.Replace("Microsoft", "MS");
			if (string.Equals(faceName, otherFaceName))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Same conversion as the other ToFont overloads; only the parameter type differs, and it is
	/// cast to CWnd* in the same way.
	/// </summary>
	public unsafe Font ToFont(ta* pControl)
	{
		try
		{
			FontStyle style = FontStyle.Regular;
			float emSize = 10f;
			CDC* dC = Module1.zin((CWnd*)pControl);
			if (dC != null)
			{
				double scaledHeight = (double)Math.Abs(lfHeight) * 72.0;
				double points = scaledHeight / (double)Module1.zim(dC, 90);
				emSize = (float)points;
				Module1.zil((CWnd*)pControl, dC);
				dC = null;
			}
			if (lfWeight >= 700)
			{
				style = FontStyle.Bold;
			}
			if (lfItalic != 0)
			{
				style |= FontStyle.Italic;
			}
			if (lfStrikeOut != 0)
			{
				style |= FontStyle.Strikeout;
			}
			if (lfUnderline != 0)
			{
				style |= FontStyle.Underline;
			}
			return new Font(lfFaceName, emSize, style, GraphicsUnit.Point, lfCharSet, false);
		}
		catch (Exception)
		{
			return null;
		}
	}

	public unsafe Font ToFont(WinFormsControlRef* pControl)
	{
		try
		{
			FontStyle style = FontStyle.Regular;
			float emSize = 10f;
			CDC* dC = Module1.zin((CWnd*)pControl);
			if (dC != null)
			{
				double scaledHeight = (double)Math.Abs(lfHeight) * 72.0;
				double points = scaledHeight / (double)Module1.zim(dC, 90);
				emSize = (float)points;
				Module1.zil((CWnd*)pControl, dC);
				dC = null;
			}
			if (lfWeight >= 700)
			{
				style = FontStyle.Bold;
			}
			if (lfItalic != 0)
			{
				style |= FontStyle.Italic;
			}
			if (lfStrikeOut != 0)
			{
				style |= FontStyle.Strikeout;
			}
			if (lfUnderline != 0)
			{
				style |= FontStyle.Underline;
			}
			return new Font(lfFaceName, emSize, style, GraphicsUnit.Point, lfCharSet, false);
		}
		catch (Exception)
		{
			return null;
		}
	}

	/// <summary>
	/// Copies each numeric field one to one, then reads the face name separately as a fixed
	/// character array.
	/// </summary>
	private unsafe void FromLOGFONT(tagLOGFONTW* source)
	{
		lfHeight = source->lfHeight;
		lfWidth = source->lfWidth;
		lfEscapement = source->lfEscapement;
		lfOrientation = source->lfOrientation;
		lfWeight = source->lfWeight;
		lfItalic = source->lfItalic;
		lfUnderline = source->lfUnderline;
		lfStrikeOut = source->lfStrikeOut;
		lfCharSet = source->lfCharSet;
		lfOutPrecision = source->lfOutPrecision;
		lfClipPrecision = source->lfClipPrecision;
		lfQuality = source->lfQuality;
		lfPitchAndFamily = source->lfPitchAndFamily;
		char* faceName = source->lfFaceName;
		int length = 0;
		// Stops at the first NUL or after 32 characters, so an unterminated 32-character name is
		// read without going past the array.
		while (length < 32 && faceName[length] != '\0')
		{
			length++;
		}
		lfFaceName = new string(faceName, 0, length);
	}
}
