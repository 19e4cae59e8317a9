/*
 * Builds a one-page PDF label from a template's fields and a list of item records, then passes the
 * template name, page size and printer name to ConvertPdfToPrintImage when the template has
 * fields. Each field is drawn on the page's direct content according to its fieldtype. "image" and
 * "line" place a picture, "barcode" draws Code 128, Code 39, UPC-A, QR or Data Matrix, and every
 * other type is drawn as text. For each item in objdatasource, a field's value comes from
 * reflection on clsItemDetails, from keywords such as static, TimeStamp, DateStamp and lotno, or
 * from the item's CustomItem dictionary when the reflection path throws. The document and writer
 * are closed before the image conversion starts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Font = System.Drawing.Font;
using FontStyle = System.Drawing.FontStyle;

namespace LabelConnector;

public partial class clsTemplateLabelXmlwork
{
	/// <summary>
	/// objdatasource must hold only clsItemDetails objects, because every loop casts its entries to
	/// that type and any other entry throws InvalidCastException. templateheaderwidth and
	/// templateheaderheight must parse with Convert.ToSingle and are scaled by pointmultiplier to
	/// give the page size in points. pstrlotno, Entry2 and pstrqtyonlable replace the lotno, entry2
	/// and qtyonlabel keywords, with the same text for every item. Exceptions from the text branch
	/// and from the fixed-picture branch are not caught in this method and reach the caller.
	/// </summary>
	public string PrintTemplateForItems(string Templatename, string templateheaderwidth, string templateheaderheight, string TransType, string pstrlotno, string Entry2, string pstrqtyonlable, int IdenticalCopyofLabel, List<clsTemplateLabelXmlwork> objtemplatedetailslist, ArrayList objdatasource, string PrinterName)
	{
		// These starting values of 48 are replaced by the template size before the document is
		// created, so drawing never uses them.
		float pageWidth = 48f;
		float pageHeight = 48f;
		// Dividing by this value turns template inches into PDF points for x, y, imgheight and the
		// QR size. Base64 pictures, the default picture, custom pictures, bar widths and Data
		// Matrix sizes use the raw template numbers instead.
		float inchesPerPixel = 0.010416f;
		// Only the QR branch sets this, to the template imgwidth plus a quarter inch.
		double qrWidthInches = 0.0;
		string pstrData = string.Empty;
		string pstrPrintfun = string.Empty;
		// wrappedValue holds the current text field's value after WordWrap or LineBreakByChar,
		// ready to be split into lines. It lives at method level, so each text field overwrites it
		// in the layout step before it is read.
		string wrappedValue = string.Empty;
		string wrappedTestData = string.Empty;
		List<string> tokens = null;
		// Every orientation block of the multi-line layouts resets both offsets before its first
		// line, so these starting values of 48 are never used to place text.
		float lineOffsetX = 48f;
		float lineOffsetY = 48f;
		// The TIFF path is built only so an older TIFF for the same Templatename can be deleted.
		// Both paths sit under the application's folder in %appdata% and are expanded with
		// Environment.ExpandEnvironmentVariables.
		string tiffPath = Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\PdfPrintImagesList\\" + Templatename + "\\" + Templatename + ".Tiff");
		string pdfPath = Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\ZPLPrint\\" + Templatename + ".pdf");
		// GetLabelConfigSettings is called at each point of use and the result is not cached. So
		// SelectedCustomImageDirectoryPath, SOSyncExcelData, SelectedExcelDirectoryPath,
		// SubItemOfBarcode and LineBreakEnable are read again for every field or item that needs
		// them.
		QBConfiguration qBConfiguration = new QBConfiguration();
		if (File.Exists(pdfPath))
		{
			// Forcing a collection and waiting for pending finalizers lets any unreachable stream
			// that still holds the old PDF be finalized before File.Delete runs. The TIFF below is
			// deleted the same way.
			GC.Collect();
			GC.WaitForPendingFinalizers();
			File.Delete(pdfPath);
		}
		if (File.Exists(tiffPath))
		{
			GC.Collect();
			GC.WaitForPendingFinalizers();
			File.Delete(tiffPath);
		}
		clsItemDetails itemDetails = null;
		Type type;
		object objValue = null;
		// The instance is created only for its Type, which every GetProperty call below uses to
		// find an item field by name.
		itemDetails = new clsItemDetails();
		type = itemDetails.GetType();
		// pstrData holds the same path as pdfPath and is the file the PdfWriter writes.
		pstrData = Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\ZPLPrint\\" + Templatename + ".pdf");
		// The ZPLPrint folder is created first because FileMode.Create creates the file but not a
		// missing folder.
		if (!Directory.Exists(Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\ZPLPrint")))
		{
			Directory.CreateDirectory(Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\ZPLPrint"));
		}
		// For example, a width of "2" becomes 2 times pointmultiplier points. Convert.ToSingle
		// uses the current culture, so a value such as "2.5" needs a culture whose decimal
		// separator is a period.
		pageWidth = Convert.ToSingle(templateheaderwidth) * pointmultiplier;
		pageHeight = Convert.ToSingle(templateheaderheight) * pointmultiplier;
		// All four margins are 0, so the whole label is drawable and the rectangle built below
		// equals the page size.
		Document document = new Document(new iTextSharp.text.Rectangle(pageWidth, pageHeight), 0f, 0f, 0f, 0f);
		// FileMode.Create replaces any file that is still at pstrData after the delete above.
		PdfWriter pdfWriter = PdfWriter.GetInstance(document, new FileStream(pstrData, FileMode.Create));
		document.Open();
		// Every field is drawn on this direct content layer at absolute coordinates, so iText does
		// no layout or page flow for the label.
		PdfContentByte pcb = pdfWriter.DirectContent;
		iTextSharp.text.Rectangle rectangle = new iTextSharp.text.Rectangle(document.PageSize);
		rectangle.Left += document.LeftMargin;
		rectangle.Right -= document.RightMargin;
		rectangle.Top -= document.TopMargin;
		rectangle.Bottom += document.BottomMargin;
		// With an empty template list, nothing is drawn and ConvertPdfToPrintImage is not called.
		if (objtemplatedetailslist.Count > 0)
		{
			// Each template field is handled on its own. The shared variables objValue, tokens,
			// wrappedValue and the line offsets carry over from the previous field and are
			// overwritten during this one.
			foreach (clsTemplateLabelXmlwork objtemplatedetail in objtemplatedetailslist)
			{
				// Dividing by inchesPerPixel multiplies by about 96.006, close to the page-size
				// factor: "1" gives about 96.01. PDF coordinates start at the bottom-left corner,
				// so y counts up from the bottom edge.
				float x = Convert.ToSingle(objtemplatedetail.xposition) / inchesPerPixel;
				float y = Convert.ToSingle(objtemplatedetail.yposition) / inchesPerPixel;
				// An empty fontsize becomes 0, which later hides barcode text. A non-numeric value
				// throws FormatException, and nothing in this loop catches it.
				float fontsize = ((objtemplatedetail.fontsize != "") ? Convert.ToSingle(objtemplatedetail.fontsize) : 0f);
				// imgHeight becomes the forced height of the Code 128, UPC-A and Code 39 images.
				// "0.5" gives 0.5 / 0.010416, about 48 points, and an empty value gives 0.
				float? imgHeight = ((objtemplatedetail.imgheight != "") ? new float?(Convert.ToSingle(objtemplatedetail.imgheight) / inchesPerPixel) : new float?(0f));
				float? imgWidth = ((objtemplatedetail.imgwidth != "") ? new float?(Convert.ToSingle(objtemplatedetail.imgwidth) / inchesPerPixel) : new float?(0f));
				float? imgNewWidth = ((objtemplatedetail.imgnewwidth != "") ? new float?(Convert.ToSingle(objtemplatedetail.imgnewwidth) / inchesPerPixel) : new float?(0f));
				// Both "image" and "line" are drawn as pictures. fieldtype is trimmed and
				// lower-cased first, so "Image " also matches.
				if (objtemplatedetail.fieldtype.ToLower().Trim() == "image" || objtemplatedetail.fieldtype.ToLower().Trim() == "line")
				{
					// A datasourcetext of "0" or blank means the picture is fixed in the template
					// and is not looked up per item.
					if (objtemplatedetail.datasourcetext == "0" || string.IsNullOrWhiteSpace(objtemplatedetail.datasourcetext))
					{
						if (!string.IsNullOrWhiteSpace(objtemplatedetail.imagestring))
						{
							// imagestring holds the picture as base64. Text that is not valid
							// base64 throws FormatException, and this branch has no catch.
							byte[] imageBytes = Convert.FromBase64String(objtemplatedetail.imagestring);
							iTextSharp.text.Image image = iTextSharp.text.Image.GetInstance(imageBytes);
							// ScaleAbsolute replaces the size set by ScaleToFit, so the final size
							// is half of imgwidth by half of imgheight in points and the aspect
							// ratio is not kept. imgwidth "200" and imgheight "100" give 100 by
							// 50.
							image.ScaleToFit(Convert.ToSingle(objtemplatedetail.imgwidth) / 2f, Convert.ToSingle(objtemplatedetail.imgheight) / 2f);
							image.ScaleAbsolute(Convert.ToSingle(objtemplatedetail.imgwidth) / 2f, Convert.ToSingle(objtemplatedetail.imgheight) / 2f);
							image.SetAbsolutePosition(x, y);
							// An empty orientation means no rotation. Any other value must parse
							// as a number of degrees.
							image.RotationDegrees = ((objtemplatedetail.orientation != "") ? Convert.ToSingle(objtemplatedetail.orientation) : 0f);
							pcb.AddImage(image);
						}
						else
						{
							// With no base64 picture, default.png from the Images folder under
							// %appdata% is drawn at the full imgwidth by imgheight, not halved.
							iTextSharp.text.Image image = iTextSharp.text.Image.GetInstance(Environment.ExpandEnvironmentVariables("%appdata%\\QuickBooks Label Connector\\Images\\default.png"));
							image.ScaleToFit(Convert.ToSingle(objtemplatedetail.imgwidth), Convert.ToSingle(objtemplatedetail.imgheight));
							image.ScaleAbsolute(Convert.ToSingle(objtemplatedetail.imgwidth), Convert.ToSingle(objtemplatedetail.imgheight));
							image.SetAbsolutePosition(x, y);
							image.RotationDegrees = ((objtemplatedetail.orientation != "") ? Convert.ToSingle(objtemplatedetail.orientation) : 0f);
							pcb.AddImage(image);
						}
					}
					else
					{
						// The picture's file name comes from CustomItem, keyed first by the
						// upper-cased datasourcetext and then by the upper-cased datasource. An
						// empty objdatasource leaves objValue empty.
						try
						{
							objValue = string.Empty;
							try
							{
								string customValue = string.Empty;
								// The loop visits every item and overwrites objValue each time.
								// The name from the last item is used, or an empty string if the
								// last item has neither key.
								foreach (clsItemDetails dataItem in objdatasource)
								{
									if (dataItem.CustomItem.ContainsKey(objtemplatedetail.datasourcetext.ToString().Trim().ToUpper()))
									{
										dataItem.CustomItem.TryGetValue(objtemplatedetail.datasourcetext.ToString().Trim().ToUpper(), out customValue);
										objValue = customValue;
									}
									else if (dataItem.CustomItem.ContainsKey(objtemplatedetail.datasource.Trim().ToUpper()))
									{
										dataItem.CustomItem.TryGetValue(objtemplatedetail.datasource.Trim().ToUpper(), out customValue);
										objValue = customValue;
									}
									else
									{
										objValue = string.Empty;
									}
								}
							}
							catch (Exception)
							{
								objValue = string.Empty;
							}
						}
						catch (Exception)
						{
							objValue = string.Empty;
						}
						// The file name is joined to SelectedCustomImageDirectoryPath with a
						// backslash. An empty name gives the folder path itself, which File.Exists
						// reports as false, so nothing is drawn.
						string imageDirectory = qBConfiguration.GetLabelConfigSettings("SelectedCustomImageDirectoryPath").ToString();
						string imagePath = imageDirectory + "\\" + Convert.ToString(objValue);
						// When SOSyncExcelData is "1" and an Excel path is set, the picture is
						// looked up in the folder that holds that path instead of the custom image
						// folder.
						if (qBConfiguration.GetLabelConfigSettings("SOSyncExcelData").ToString() == "1" && qBConfiguration.GetLabelConfigSettings("SelectedExcelDirectoryPath").ToString() != "")
						{
							imageDirectory = qBConfiguration.GetLabelConfigSettings("SelectedExcelDirectoryPath").ToString();
							if (imageDirectory != null && imageDirectory != "")
							{
								// Path.GetDirectoryName drops the last segment. A setting of
								// C:\Labels\items.xlsx makes the picture path C:\Labels followed
								// by a backslash and the file name.
								string directoryName = Path.GetDirectoryName(imageDirectory);
								imagePath = directoryName + "\\" + Convert.ToString(objValue);
							}
						}
						// A missing file is skipped without error, leaving the field's area blank.
						if (File.Exists(imagePath))
						{
							// The sizing is halved and ignores the aspect ratio, as for base64
							// pictures: imgwidth "120" and imgheight "60" give 60 by 30 points.
							iTextSharp.text.Image image = iTextSharp.text.Image.GetInstance(Environment.ExpandEnvironmentVariables(imagePath));
							image.ScaleToFit(Convert.ToSingle(objtemplatedetail.imgwidth) / 2f, Convert.ToSingle(objtemplatedetail.imgheight) / 2f);
							image.ScaleAbsolute(Convert.ToSingle(objtemplatedetail.imgwidth) / 2f, Convert.ToSingle(objtemplatedetail.imgheight) / 2f);
							image.SetAbsolutePosition(x, y);
							image.RotationDegrees = ((objtemplatedetail.orientation != "") ? Convert.ToSingle(objtemplatedetail.orientation) : 0f);
							pcb.AddImage(image);
						}
					}
				}
				else if (objtemplatedetail.fieldtype.ToLower().Trim() == "barcode")
				{
					// Each barcode type has its own copy of the value-resolving code. The copies
					// differ in which keywords they handle and in how the value reaches the
					// barcode.
					if (objtemplatedetail.barcodetype.ToString().ToLower() == "code128")
					{
						// One Barcode128 serves the whole item loop, and each pass overwrites its
						// Code. After the loop it holds the last item's value, and a single image
						// is drawn from it.
						Barcode128 barcode = new Barcode128();
						int itemIndex = 0;
						while (itemIndex < objdatasource.Count)
						{
							StringBuilder valueBuilder = new StringBuilder();
							// With a delimiter, datasource lists several fields whose values are
							// joined into one barcode text. Without one, datasourcetext names a
							// single field.
							if (!string.IsNullOrEmpty(objtemplatedetail.delimiter))
							{
								tokens = new List<string>();
								int static1Served = 0;
								string delimiter = objtemplatedetail.delimiter;
								// Each occurrence of the delimiter is replaced by "~" before the
								// split, so a "~" already inside datasource also splits. With
								// delimiter "|", "itemname|salesprice" gives the tokens itemname
								// and salesprice.
								string delimitedSource = objtemplatedetail.datasource.Replace(objtemplatedetail.delimiter, "~");
								tokens = delimitedSource.Split('~').ToList();
								foreach (string token in tokens)
								{
									// Type.GetProperty is case-sensitive, so the lowercase token
									// is tried first and the token as typed second. If both miss,
									// property stays null and GetValue below throws
									// NullReferenceException. The catch then falls back to the
									// CustomItem dictionaries, which is how custom fields are
									// reached.
									PropertyInfo property = type.GetProperty(token.ToString().Replace(Environment.NewLine, string.Empty).Trim().ToLower());
									if (property == null)
									{
										property = type.GetProperty(token.ToString().Replace(Environment.NewLine, string.Empty).Trim());
									}
									try
									{
										// A "static" token puts the template's testdata into the
										// barcode as fixed text.
										if (token.ToString().ToLower() == "static")
										{
											objValue = objtemplatedetail.testdata.ToString();
										}
										else if (token.ToString().ToLower() == "Static1".ToLower())
										{
											// Each Static1 token takes the next piece of
											// datasourcetext that contains a ∬, and uses the text
											// after the first ∬. static1Served counts the Static1
											// tokens already served. Example with delimiter "|":
											// datasourcetext "a∬Hello|b∬World" yields Hello for
											// the first Static1 and World for the second.
											string delimitedSourceText = objtemplatedetail.datasourcetext.Replace(objtemplatedetail.delimiter, "~");
											List<string> sourcePieces = delimitedSourceText.Split('~').ToList();
											int pieceIndex = 0;
											foreach (string piece in sourcePieces)
											{
												string[] pieceParts = piece.Split('∬');
												if (pieceParts.Length > 1)
												{
													if (pieceIndex == static1Served)
													{
														objValue = pieceParts[1];
														static1Served++;
														break;
													}
													pieceIndex++;
												}
											}
										}
										else if (token.ToString().ToLower() == "TimeStamp".ToLower())
										{
											// TimeStamp formats the current local time with the
											// ModGlobal.TimeStamp format string.
											DateTime now = DateTime.Now;
											objValue = now.ToString(ModGlobal.TimeStamp);
										}
										else if (token.ToString().ToLower() == "DateStamp".ToLower())
										{
											// DateStamp moves today by ModGlobal.DateShift days
											// and then formats it with ModGlobal.DataStamp. A
											// shift of 30 prints the date thirty days ahead, and a
											// negative shift goes back.
											DateTime now = DateTime.Now;
											now = now.AddDays(ModGlobal.DateShift);
											objValue = now.ToString(Convert.ToString(ModGlobal.DataStamp));
										}
										else if (objtemplatedetail.datasourcetext.ToLower() == "salesprice")
										{
											// From here on the special cases test datasourcetext,
											// not the token, so inside the token loop they apply
											// to every token when datasourcetext matches. A price
											// of 1234.5 becomes "1,234.50" with the N2 format
											// under en-US. A value that does not parse is kept as
											// text.
											objValue = property.GetValue((clsItemDetails)objdatasource[itemIndex]);
											bool isNumeric = double.TryParse(objValue.ToString(), out var _);
											objValue = ((!isNumeric) ? objValue.ToString() : Convert.ToDouble(objValue.ToString()).ToString("N2"));
										}
										else if (objtemplatedetail.datasourcetext.ToLower() == "lotno")
										{
											// lotno, entry2 and qtyonlabel take the strings passed
											// into the method, the same for every item.
											objValue = pstrlotno;
										}
										else if (objtemplatedetail.datasourcetext.ToLower() == "entry2")
										{
											objValue = Entry2;
										}
										else if (objtemplatedetail.datasourcetext.ToLower() == "qtyonlabel")
										{
											objValue = pstrqtyonlable;
										}
										else if (objtemplatedetail.datasourcetext.ToLower() == "itemname".ToLower() && ((clsItemDetails)objdatasource[itemIndex]).subitemof != null && qBConfiguration.GetLabelConfigSettings("SubItemOfBarcode") == "1")
										{
											// When SubItemOfBarcode is "1" and the item has a
											// parent, the text is the parent and the item name
											// joined by a colon, for example "Tools:Hammer".
											objValue = ((clsItemDetails)objdatasource[itemIndex]).subitemof.ToString() + ":" + ((clsItemDetails)objdatasource[itemIndex]).itemname.ToString();
										}
										else
										{
											// GetValue returns the boxed field value, which can be
											// null. A null or empty value is not appended to the
											// joined text below.
											objValue = property.GetValue((clsItemDetails)objdatasource[itemIndex]);
										}
									}
									catch (Exception)
									{
										// The fallback tries the token first and the whole
										// datasource second, both upper-cased. As with the picture
										// lookup, the answer from the last item in objdatasource
										// is kept.
										objValue = string.Empty;
										try
										{
											string customValue = string.Empty;
											foreach (clsItemDetails dataItem in objdatasource)
											{
												if (dataItem.CustomItem.ContainsKey(token.ToString().Trim().ToUpper()))
												{
													dataItem.CustomItem.TryGetValue(token.ToString().Trim().ToUpper(), out customValue);
													objValue = customValue;
												}
												else if (dataItem.CustomItem.ContainsKey(objtemplatedetail.datasource.Trim().ToUpper()))
												{
													dataItem.CustomItem.TryGetValue(objtemplatedetail.datasource.Trim().ToUpper(), out customValue);
													objValue = customValue;
												}
												else
												{
													objValue = string.Empty;
												}
											}
										}
										catch (Exception)
										{
											objValue = string.Empty;
										}
									}
									// Empty values are not appended, so a missing field leaves no
									// doubled delimiter. Each appended value is followed by the
									// delimiter exactly as typed.
									if (!string.IsNullOrEmpty(Convert.ToString(objValue)))
									{
										valueBuilder.Append(objValue);
										valueBuilder.Append(delimiter);
									}
								}
								if (valueBuilder.Length != 0)
								{
									// This cuts off the trailing delimiter: with "|", values Bolt
									// and 1.50 build "Bolt|1.50|", which becomes "Bolt|1.50".
									objValue = valueBuilder.ToString().Remove(valueBuilder.Length - objtemplatedetail.delimiter.Length, objtemplatedetail.delimiter.Length);
									// Every "∬∬" pair is then removed, and every "--" becomes a
									// single space.
									objValue = objValue.ToString().Replace("∬∬", "");
									objValue = objValue.ToString().Replace("--", " ");
								}
							}
							else
							{
								// Without a delimiter, the same keyword checks run against
								// datasourcetext alone. The CustomItem fallback tries
								// datasourcetext and then datasource.
								PropertyInfo property = type.GetProperty(objtemplatedetail.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim().ToLower());
								if (property == null)
								{
									property = type.GetProperty(objtemplatedetail.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim());
								}
								try
								{
									if (objtemplatedetail.datasourcetext.ToString().ToLower() == "static")
									{
										objValue = objtemplatedetail.testdata.ToString();
									}
									else if (objtemplatedetail.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
									{
										DateTime now = DateTime.Now;
										objValue = now.ToString(ModGlobal.TimeStamp);
									}
									else if (objtemplatedetail.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
									{
										DateTime now = DateTime.Now;
										now = now.AddDays(ModGlobal.DateShift);
										objValue = now.ToString(Convert.ToString(ModGlobal.DataStamp));
									}
									else if (objtemplatedetail.datasourcetext.ToLower() == "salesprice")
									{
										objValue = property.GetValue((clsItemDetails)objdatasource[itemIndex]);
										bool isNumeric = double.TryParse(objValue.ToString(), out var _);
										objValue = ((!isNumeric) ? objValue.ToString() : Convert.ToDouble(objValue.ToString()).ToString("N2"));
									}
									else if (objtemplatedetail.datasourcetext.ToLower() == "lotno")
									{
										objValue = pstrlotno;
									}
									else if (objtemplatedetail.datasourcetext.ToLower() == "entry2")
									{
										objValue = Entry2;
									}
									else if (objtemplatedetail.datasourcetext.ToLower() == "qtyonlabel")
									{
										objValue = pstrqtyonlable;
									}
									else if (objtemplatedetail.datasourcetext.ToLower() == "itemname".ToLower() && ((clsItemDetails)objdatasource[itemIndex]).subitemof != null && qBConfiguration.GetLabelConfigSettings("SubItemOfBarcode") == "1")
									{
										objValue = ((clsItemDetails)objdatasource[itemIndex]).subitemof.ToString() + ":" + ((clsItemDetails)objdatasource[itemIndex]).itemname.ToString();
									}
									else
									{
										objValue = property.GetValue((clsItemDetails)objdatasource[itemIndex]);
									}
								}
								catch (Exception)
								{
									objValue = string.Empty;
									try
									{
										string customValue = string.Empty;
										foreach (clsItemDetails dataItem in objdatasource)
										{
											if (dataItem.CustomItem.ContainsKey(objtemplatedetail.datasourcetext.ToString().Trim().ToUpper()))
											{
												dataItem.CustomItem.TryGetValue(objtemplatedetail.datasourcetext.ToString().Trim().ToUpper(), out customValue);
												objValue = customValue;
											}
											else if (dataItem.CustomItem.ContainsKey(objtemplatedetail.datasource.Trim().ToUpper()))
											{
												dataItem.CustomItem.TryGetValue(objtemplatedetail.datasource.Trim().ToUpper(), out customValue);
												objValue = customValue;
											}
											else
											{
												objValue = string.Empty;
											}
										}
									}
									catch (Exception)
									{
										objValue = string.Empty;
									}
								}
							}
							// A null value, such as a null field, becomes an empty string so the
							// checks below can call ToString on it.
							if (objValue == null)
							{
								objValue = string.Empty;
							}
							// salesprice is formatted with N2 a second time. An already formatted
							// "1,234.50" still parses under the same culture and comes out
							// unchanged.
							if (objtemplatedetail.datasourcetext.ToLower().Trim() == "salesprice" && objValue != null)
							{
								bool isNumeric = double.TryParse(objValue.ToString().Trim(), out var _);
								barcode.Code = ((!isNumeric) ? ((objValue != null) ? objValue.ToString() : string.Empty) : Convert.ToDouble(objValue.ToString()).ToString("N2"));
							}
							else if (objtemplatedetail.datasourcetext.ToLower() == "lotno")
							{
								// lotno, entry2 and qtyonlabel write the passed-in text straight
								// to the barcode, or an empty string when that text is empty.
								barcode.Code = ((!(pstrlotno != "")) ? string.Empty : pstrlotno);
							}
							else if (objtemplatedetail.datasourcetext.ToLower() == "entry2")
							{
								barcode.Code = ((!(Entry2 != "")) ? string.Empty : Entry2);
							}
							else if (objtemplatedetail.datasourcetext.ToLower() == "qtyonlabel")
							{
								barcode.Code = ((!(pstrqtyonlable != "")) ? string.Empty : pstrqtyonlable);
							}
							else
							{
								barcode.Code = ((objValue != null) ? objValue.ToString() : string.Empty);
							}
							// The value builder and static1Served are created again on the next
							// pass, so each item starts its Static1 pieces from the first piece.
							itemIndex++;
						}
						// These settings are applied once, after the loop, to the Barcode128 that
						// holds the last item's code.
						barcode.StartStopText = false;
						barcode.CodeType = Barcode.EAN13;
						barcode.ChecksumText = true;
						barcode.GenerateChecksum = true;
						barcode.Extended = true;
						// Any exception while building or placing the barcode is swallowed, and
						// the barcode is left off the label. Examples are a non-numeric imgwidth,
						// DataCharView or orientation.
						try
						{
							// An empty or null code draws nothing for this field.
							if (barcode.Code != null && barcode.Code != string.Empty)
							{
								// A fontsize of 0 or a barcharvisible of "False" removes the
								// readable text. barcharvisible goes through Convert.ToBoolean, so
								// anything other than "True" or "False" throws and is caught
								// below.
								if (fontsize == 0f || !Convert.ToBoolean(objtemplatedetail.barcharvisible))
								{
									barcode.Font = null;
								}
								else
								{
									// A non-zero DataCharView puts the text fontsize points below
									// the bars. A DataCharView of 0 gives a negative baseline,
									// which iText places above the bars. That baseline is fontsize
									// rounded to an int and divided by 4 with integer division, so
									// 10 gives -2, and 9.5 rounds to 10 and also gives -2.
									barcode.Baseline = ((Convert.ToInt32(objtemplatedetail.DataCharView) != 0) ? Convert.ToSingle(fontsize) : Convert.ToSingle(-(Convert.ToInt32(fontsize) / 4)));
									// DataCharAlign 0, 1 and 2 are iText's left, centre and right
									// text alignment. Any other number centres the text.
									switch (Convert.ToInt32(objtemplatedetail.DataCharAlign))
									{
									case 0:
										barcode.TextAlignment = 0;
										break;
									case 1:
										barcode.TextAlignment = 1;
										break;
									case 2:
										barcode.TextAlignment = 2;
										break;
									default:
										barcode.TextAlignment = 1;
										break;
									}
									// The readable text always uses Helvetica with Cp1252,
									// whatever the template's FontType.
									barcode.Font = BaseFont.CreateFont("Helvetica", "Cp1252", false);
									barcode.Size = fontsize;
								}
								// X is the width of the narrowest bar in points, taken straight
								// from imgwidth without the inch conversion, so "1" gives
								// one-point bars.
								barcode.X = Convert.ToSingle(objtemplatedetail.imgwidth);
								// CreateImageWithBarcode draws the bars and the text in black into
								// an image whose width follows from the code's length and X.
								iTextSharp.text.Image barcodeImage = barcode.CreateImageWithBarcode(pcb, BaseColor.BLACK, BaseColor.BLACK);
								// This keeps the generated width and forces the height to
								// imgheight divided by inchesPerPixel. An empty imgheight gives a
								// height of 0.
								barcodeImage.ScaleAbsolute(barcodeImage.Width, imgHeight.Value);
								// LabelAlign "1" centres the barcode on the page. At 0 or 180
								// degrees, x becomes half the page width minus half the image
								// width, so a 288-point page and a 100-point image give 94. At 90
								// or 270 degrees, the same is done for y using the page height.
								if (objtemplatedetail.LabelAlign == "1")
								{
									if (Convert.ToSingle(objtemplatedetail.orientation) == 0f)
									{
										barcodeImage.SetAbsolutePosition(pageWidth / 2f - barcodeImage.Width / 2f, y);
									}
									else if (Convert.ToSingle(objtemplatedetail.orientation) == 90f)
									{
										barcodeImage.SetAbsolutePosition(x, pageHeight / 2f - barcodeImage.Width / 2f);
									}
									else if (Convert.ToSingle(objtemplatedetail.orientation) == 180f)
									{
										barcodeImage.SetAbsolutePosition(pageWidth / 2f - barcodeImage.Width / 2f, y);
									}
									else if (Convert.ToSingle(objtemplatedetail.orientation) == 270f)
									{
										barcodeImage.SetAbsolutePosition(x, pageHeight / 2f - barcodeImage.Width / 2f);
									}
									else
									{
										barcodeImage.SetAbsolutePosition(x, y);
									}
								}
								else
								{
									barcodeImage.SetAbsolutePosition(x, y);
								}
								// RotationDegrees turns the image by the template orientation. An
								// empty orientation means no rotation.
								barcodeImage.RotationDegrees = ((objtemplatedetail.orientation != "") ? Convert.ToSingle(objtemplatedetail.orientation) : 0f);
								pcb.AddImage(barcodeImage);
							}
						}
						catch (Exception)
						{
						}
					}
					else if (objtemplatedetail.barcodetype.ToString().ToLower() == "qrcode")
					{
						// The QR branch collects the text into qrText for all items and then draws
						// one QR image.
						string qrText = string.Empty;
						// valueBuilder is created once, outside the item loop. With a delimiter,
						// the values of every item go into the same string, and after the second
						// item it starts with the first item's values.
						StringBuilder valueBuilder = new StringBuilder();
						int itemIndex = 0;
						while (itemIndex < objdatasource.Count)
						{
							// This test uses IsNullOrWhiteSpace, so a delimiter made only of
							// spaces counts as no delimiter here. The Code 128 and Code 39
							// branches use IsNullOrEmpty and would split on such a delimiter.
							if (!string.IsNullOrWhiteSpace(objtemplatedetail.delimiter))
							{
								tokens = new List<string>();
								int static1Served = 0;
								string delimiter = objtemplatedetail.delimiter;
								string delimitedSource = objtemplatedetail.datasource.Replace(objtemplatedetail.delimiter, "~");
								tokens = delimitedSource.Split('~').ToList();
								foreach (string token in tokens)
								{
									PropertyInfo property = type.GetProperty(token.ToString().Replace(Environment.NewLine, string.Empty).Trim().ToLower());
									if (property == null)
									{
										property = type.GetProperty(token.ToString().Replace(Environment.NewLine, string.Empty).Trim());
									}
									try
									{
										// This token loop handles static, Static1, DateStamp and
										// the itemname parent case. Tokens such as TimeStamp,
										// salesprice, lotno, entry2 and qtyonlabel go through
										// reflection, with CustomItem as the fallback.
										if (token.ToString().ToLower() == "static")
										{
											objValue = objtemplatedetail.testdata.ToString();
										}
										else if (token.ToString().ToLower() == "Static1".ToLower())
										{
											string delimitedSourceText = objtemplatedetail.datasourcetext.Replace(objtemplatedetail.delimiter, "~");
											List<string> sourcePieces = delimitedSourceText.Split('~').ToList();
											int pieceIndex = 0;
											foreach (string piece in sourcePieces)
											{
												string[] pieceParts = piece.Split('∬');
												if (pieceParts.Length > 1)
												{
													if (pieceIndex == static1Served)
													{
														objValue = pieceParts[1];
														static1Served++;
														break;
													}
													pieceIndex++;
												}
											}
										}
										else if (token.ToString().ToLower() == "DateStamp".ToLower())
										{
											DateTime now = DateTime.Now;
											now = now.AddDays(ModGlobal.DateShift);
											objValue = now.ToString(Convert.ToString(ModGlobal.DataStamp));
										}
										else if (objtemplatedetail.datasourcetext.ToLower() == "itemname".ToLower() && ((clsItemDetails)objdatasource[itemIndex]).subitemof != null && qBConfiguration.GetLabelConfigSettings("SubItemOfBarcode") == "1")
										{
											objValue = ((clsItemDetails)objdatasource[itemIndex]).subitemof.ToString() + ":" + ((clsItemDetails)objdatasource[itemIndex]).itemname.ToString();
										}
										else
										{
											objValue = property.GetValue((clsItemDetails)objdatasource[itemIndex]);
										}
										// Appending happens inside the try, so a token whose
										// lookup throws is appended by the catch instead.
										if (!string.IsNullOrEmpty(Convert.ToString(objValue)))
										{
											valueBuilder.Append(objValue);
											valueBuilder.Append(delimiter);
										}
									}
									catch (Exception)
									{
										// The fallback appends the token's value from every item
										// that has it, each followed by the delimiter. Unlike the
										// other branches, it does not try the whole datasource as
										// a key.
										try
										{
											string customValue = string.Empty;
											foreach (clsItemDetails dataItem in objdatasource)
											{
												if (dataItem.CustomItem.ContainsKey(token.ToString().Trim().ToUpper()))
												{
													dataItem.CustomItem.TryGetValue(token.ToString().Trim().ToUpper(), out customValue);
													objValue = customValue;
													if (!string.IsNullOrEmpty(Convert.ToString(objValue)))
													{
														valueBuilder.Append(objValue);
														valueBuilder.Append(delimiter);
													}
												}
											}
										}
										catch (Exception)
										{
											objValue = string.Empty;
										}
									}
								}
								if (valueBuilder.Length != 0)
								{
									// qrText is rebuilt from the whole builder after each item, so
									// after the loop it holds the joined values of all items
									// without the final delimiter.
									qrText = valueBuilder.ToString().Remove(valueBuilder.Length - delimiter.Length, delimiter.Length);
									qrText = qrText.Replace("∬∬", "");
									qrText = qrText.Replace("--", " ");
								}
							}
							else
							{
								PropertyInfo property = type.GetProperty(objtemplatedetail.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim().ToLower());
								if (property == null)
								{
									property = type.GetProperty(objtemplatedetail.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim());
								}
								try
								{
									if (objtemplatedetail.datasourcetext.ToString().ToLower() == "static")
									{
										objValue = objtemplatedetail.testdata.ToString();
									}
									else if (objtemplatedetail.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
									{
										DateTime now = DateTime.Now;
										objValue = now.ToString(ModGlobal.TimeStamp);
									}
									else if (objtemplatedetail.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
									{
										DateTime now = DateTime.Now;
										now = now.AddDays(ModGlobal.DateShift);
										objValue = now.ToString(Convert.ToString(ModGlobal.DataStamp));
									}
									else if (objtemplatedetail.datasourcetext.ToLower() == "salesprice")
									{
										objValue = property.GetValue((clsItemDetails)objdatasource[itemIndex]);
										bool isNumeric = double.TryParse(objValue.ToString(), out var _);
										objValue = ((!isNumeric) ? objValue.ToString() : Convert.ToDouble(objValue.ToString()).ToString("N2"));
									}
									else if (objtemplatedetail.datasourcetext.ToLower() == "lotno")
									{
										objValue = pstrlotno;
									}
									else if (objtemplatedetail.datasourcetext.ToLower() == "entry2")
									{
										objValue = Entry2;
									}
									else if (objtemplatedetail.datasourcetext.ToLower() == "qtyonlabel")
									{
										objValue = pstrqtyonlable;
									}
									else if (objtemplatedetail.datasourcetext.ToLower() == "itemname".ToLower() && ((clsItemDetails)objdatasource[itemIndex]).subitemof != null && qBConfiguration.GetLabelConfigSettings("SubItemOfBarcode") == "1")
									{
										objValue = ((clsItemDetails)objdatasource[itemIndex]).subitemof.ToString() + ":" + ((clsItemDetails)objdatasource[itemIndex]).itemname.ToString();
									}
									else
									{
										objValue = property.GetValue((clsItemDetails)objdatasource[itemIndex]);
									}
								}
								catch (Exception)
								{
									objValue = string.Empty;
									try
									{
										string customValue = string.Empty;
										foreach (clsItemDetails dataItem in objdatasource)
										{
											if (dataItem.CustomItem.ContainsKey(objtemplatedetail.datasourcetext.ToString().Trim().ToUpper()))
											{
												dataItem.CustomItem.TryGetValue(objtemplatedetail.datasourcetext.ToString().Trim().ToUpper(), out customValue);
												objValue = customValue;
											}
											else if (dataItem.CustomItem.ContainsKey(objtemplatedetail.datasource.Trim().ToUpper()))
											{
												dataItem.CustomItem.TryGetValue(objtemplatedetail.datasource.Trim().ToUpper(), out customValue);
												objValue = customValue;
											}
											else
											{
												objValue = string.Empty;
											}
										}
									}
									catch (Exception)
									{
										objValue = string.Empty;
									}
								}
								// Without a delimiter, qrText is replaced on each pass, so only
								// the last item's value is encoded.
								qrText = Convert.ToString(objValue);
							}
							itemIndex++;
						}
						try
						{
							// Blank text draws no QR code. Exceptions from sizing, encoding or
							// placing the code are swallowed by the catch below.
							if (!string.IsNullOrWhiteSpace(qrText))
							{
								qrWidthInches = Convert.ToDouble(objtemplatedetail.imgwidth) + 0.25;
								double? qrWidth = ((objtemplatedetail.imgwidth != "") ? new double?(qrWidthInches / inchesPerPixel) : new double?(0.0));
								int qrSize = (int)Math.Round(Convert.ToDecimal(qrWidth.Value));
								// The same "∬∬" and "--" replacements are applied to the final
								// text, which is the only place the non-delimited path gets them.
								qrText = qrText.Replace("∬∬", "");
								qrText = qrText.Replace("--", " ");
								// The rounded size is passed as both width and height, with no
								// encoding hints.
								BarcodeQRCode barcodeQRCode = new BarcodeQRCode(qrText, qrSize, qrSize, null);
								iTextSharp.text.Image barcodeImage = barcodeQRCode.GetImage();
								// Centring follows the linear barcode rules. The image width is
								// used for both axes.
								if (objtemplatedetail.LabelAlign == "1")
								{
									if (Convert.ToSingle(objtemplatedetail.orientation) == 0f)
									{
										barcodeImage.SetAbsolutePosition(pageWidth / 2f - barcodeImage.Width / 2f, y);
									}
									else if (Convert.ToSingle(objtemplatedetail.orientation) == 90f)
									{
										barcodeImage.SetAbsolutePosition(x, pageHeight / 2f - barcodeImage.Width / 2f);
									}
									else if (Convert.ToSingle(objtemplatedetail.orientation) == 180f)
									{
										barcodeImage.SetAbsolutePosition(pageWidth / 2f - barcodeImage.Width / 2f, y);
									}
									else if (Convert.ToSingle(objtemplatedetail.orientation) == 270f)
									{
										barcodeImage.SetAbsolutePosition(x, pageHeight / 2f - barcodeImage.Width / 2f);
									}
									else
									{
										barcodeImage.SetAbsolutePosition(x, y);
									}
								}
								else
								{
									barcodeImage.SetAbsolutePosition(x, y);
								}
								barcodeImage.RotationDegrees = ((objtemplatedetail.orientation != "") ? Convert.ToSingle(objtemplatedetail.orientation) : 0f);
								pcb.AddImage(barcodeImage);
							}
						}
						catch (Exception)
						{
						}
					}
					else if (objtemplatedetail.barcodetype.ToString().ToLower() == "datamatrix")
					{
						// The Data Matrix branch finds its text the same way as the QR branch,
						// including one builder shared by all items. It renders the code with
						// ZXing instead of iText.
						string dataMatrixText = string.Empty;
						StringBuilder valueBuilder = new StringBuilder();
						int itemIndex = 0;
						while (itemIndex < objdatasource.Count)
						{
							if (!string.IsNullOrWhiteSpace(objtemplatedetail.delimiter))
							{
								tokens = new List<string>();
								int static1Served = 0;
								string delimiter = objtemplatedetail.delimiter;
								string delimitedSource = objtemplatedetail.datasource.Replace(objtemplatedetail.delimiter, "~");
								tokens = delimitedSource.Split('~').ToList();
								foreach (string token in tokens)
								{
									PropertyInfo property = type.GetProperty(token.ToString().Replace(Environment.NewLine, string.Empty).Trim().ToLower());
									if (property == null)
									{
										property = type.GetProperty(token.ToString().Replace(Environment.NewLine, string.Empty).Trim());
									}
									try
									{
										if (token.ToString().ToLower() == "static")
										{
											objValue = objtemplatedetail.testdata.ToString();
										}
										else if (token.ToString().ToLower() == "Static1".ToLower())
										{
											string delimitedSourceText = objtemplatedetail.datasourcetext.Replace(objtemplatedetail.delimiter, "~");
											List<string> sourcePieces = delimitedSourceText.Split('~').ToList();
											int pieceIndex = 0;
											foreach (string piece in sourcePieces)
											{
												string[] pieceParts = piece.Split('∬');
												if (pieceParts.Length > 1)
												{
													if (pieceIndex == static1Served)
													{
														objValue = pieceParts[1];
														static1Served++;
														break;
													}
													pieceIndex++;
												}
											}
										}
										else if (token.ToString().ToLower() == "DateStamp".ToLower())
										{
											DateTime now = DateTime.Now;
											now = now.AddDays(ModGlobal.DateShift);
											objValue = now.ToString(Convert.ToString(ModGlobal.DataStamp));
										}
										else if (objtemplatedetail.datasourcetext.ToLower() == "itemname".ToLower() && ((clsItemDetails)objdatasource[itemIndex]).subitemof != null && qBConfiguration.GetLabelConfigSettings("SubItemOfBarcode") == "1")
										{
											objValue = ((clsItemDetails)objdatasource[itemIndex]).subitemof.ToString() + ":" + ((clsItemDetails)objdatasource[itemIndex]).itemname.ToString();
										}
										else
										{
											objValue = property.GetValue((clsItemDetails)objdatasource[itemIndex]);
										}
										if (!string.IsNullOrEmpty(Convert.ToString(objValue)))
										{
											valueBuilder.Append(objValue);
											valueBuilder.Append(delimiter);
										}
									}
									catch (Exception)
									{
										try
										{
											string customValue = string.Empty;
											foreach (clsItemDetails dataItem in objdatasource)
											{
												if (dataItem.CustomItem.ContainsKey(token.ToString().Trim().ToUpper()))
												{
													dataItem.CustomItem.TryGetValue(token.ToString().Trim().ToUpper(), out customValue);
													objValue = customValue;
													if (!string.IsNullOrEmpty(Convert.ToString(objValue)))
													{
														valueBuilder.Append(objValue);
														valueBuilder.Append(delimiter);
													}
												}
											}
										}
										catch (Exception)
										{
											objValue = string.Empty;
										}
									}
								}
								if (valueBuilder.Length != 0)
								{
									dataMatrixText = valueBuilder.ToString().Remove(valueBuilder.Length - delimiter.Length, delimiter.Length);
									dataMatrixText = dataMatrixText.Replace("∬∬", "");
									dataMatrixText = dataMatrixText.Replace("--", " ");
								}
							}
							else
							{
								PropertyInfo property = type.GetProperty(objtemplatedetail.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim().ToLower());
								if (property == null)
								{
									property = type.GetProperty(objtemplatedetail.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim());
								}
								try
								{
									if (objtemplatedetail.datasourcetext.ToString().ToLower() == "static")
									{
										objValue = objtemplatedetail.testdata.ToString();
									}
									else if (objtemplatedetail.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
									{
										DateTime now = DateTime.Now;
										objValue = now.ToString(ModGlobal.TimeStamp);
									}
									else if (objtemplatedetail.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
									{
										DateTime now = DateTime.Now;
										now = now.AddDays(ModGlobal.DateShift);
										objValue = now.ToString(Convert.ToString(ModGlobal.DataStamp));
									}
									else if (objtemplatedetail.datasourcetext.ToLower() == "salesprice")
									{
										objValue = property.GetValue((clsItemDetails)objdatasource[itemIndex]);
										bool isNumeric = double.TryParse(objValue.ToString(), out var _);
										objValue = ((!isNumeric) ? objValue.ToString() : Convert.ToDouble(objValue.ToString()).ToString("N2"));
									}
									else if (objtemplatedetail.datasourcetext.ToLower() == "lotno")
									{
										objValue = pstrlotno;
									}
									else if (objtemplatedetail.datasourcetext.ToLower() == "entry2")
									{
										objValue = Entry2;
									}
									else if (objtemplatedetail.datasourcetext.ToLower() == "qtyonlabel")
									{
										objValue = pstrqtyonlable;
									}
									else if (objtemplatedetail.datasourcetext.ToLower() == "itemname".ToLower() && ((clsItemDetails)objdatasource[itemIndex]).subitemof != null && qBConfiguration.GetLabelConfigSettings("SubItemOfBarcode") == "1")
									{
										objValue = ((clsItemDetails)objdatasource[itemIndex]).subitemof.ToString() + ":" + ((clsItemDetails)objdatasource[itemIndex]).itemname.ToString();
									}
									else
									{
										objValue = property.GetValue((clsItemDetails)objdatasource[itemIndex]);
									}
								}
								catch (Exception)
								{
									objValue = string.Empty;
									try
									{
										string customValue = string.Empty;
										foreach (clsItemDetails dataItem in objdatasource)
										{
											if (dataItem.CustomItem.ContainsKey(objtemplatedetail.datasourcetext.ToString().Trim().ToUpper()))
											{
												dataItem.CustomItem.TryGetValue(objtemplatedetail.datasourcetext.ToString().Trim().ToUpper(), out customValue);
												objValue = customValue;
											}
											else if (dataItem.CustomItem.ContainsKey(objtemplatedetail.datasource.Trim().ToUpper()))
											{
												dataItem.CustomItem.TryGetValue(objtemplatedetail.datasource.Trim().ToUpper(), out customValue);
												objValue = customValue;
											}
											else
											{
												objValue = string.Empty;
											}
										}
									}
									catch (Exception)
									{
										objValue = string.Empty;
									}
								}
								dataMatrixText = Convert.ToString(objValue);
							}
							itemIndex++;
						}
						try
						{
							if (!string.IsNullOrWhiteSpace(dataMatrixText))
							{
								// Width and height both come from imgwidth as whole numbers. A
								// decimal such as "1.5" makes Convert.ToInt32 throw, and the catch
								// leaves the code off the label.
								int matrixWidth = Convert.ToInt32(objtemplatedetail.imgwidth);
								int matrixHeight = Convert.ToInt32(objtemplatedetail.imgwidth);
								int matrixMargin = 0;
								// Format selects DATA_MATRIX. The options object supplies the
								// width, the height and a margin of 0.
								ZXing.BarcodeWriterPixelData barcodeWriterPixelData = new ZXing.BarcodeWriterPixelData
								{
									Format = ZXing.BarcodeFormat.DATA_MATRIX,
									Options = new ZXing.QrCode.QrCodeEncodingOptions
									{
										Height = matrixHeight,
										Width = matrixWidth,
										Margin = matrixMargin
									}
								};
								ZXing.Rendering.PixelData pixelData = barcodeWriterPixelData.Write(dataMatrixText);
								// The ZXing pixel data becomes a bitmap, which is wrapped as an
								// iText image and then placed like the other barcodes.
								iTextSharp.text.Image barcodeImage = iTextSharp.text.Image.GetInstance((System.Drawing.Image)pixelData.ToBitmap(), BaseColor.BLACK);
								if (barcodeImage != null)
								{
									if (objtemplatedetail.LabelAlign == "1")
									{
										if (Convert.ToSingle(objtemplatedetail.orientation) == 0f)
										{
											barcodeImage.SetAbsolutePosition(pageWidth / 2f - barcodeImage.Width / 2f, y);
										}
										else if (Convert.ToSingle(objtemplatedetail.orientation) == 90f)
										{
											barcodeImage.SetAbsolutePosition(x, pageHeight / 2f - barcodeImage.Width / 2f);
										}
										else if (Convert.ToSingle(objtemplatedetail.orientation) == 180f)
										{
											barcodeImage.SetAbsolutePosition(pageWidth / 2f - barcodeImage.Width / 2f, y);
										}
										else if (Convert.ToSingle(objtemplatedetail.orientation) == 270f)
										{
											barcodeImage.SetAbsolutePosition(x, pageHeight / 2f - barcodeImage.Width / 2f);
										}
										else
										{
											barcodeImage.SetAbsolutePosition(x, y);
										}
									}
									else
									{
										barcodeImage.SetAbsolutePosition(x, y);
									}
									barcodeImage.RotationDegrees = ((objtemplatedetail.orientation != "") ? Convert.ToSingle(objtemplatedetail.orientation) : 0f);
									pcb.AddImage(barcodeImage);
								}
							}
						}
						catch (Exception)
						{
						}
					}
					else if (objtemplatedetail.barcodetype.ToString().ToLower() == "upc-a")
					{
						// The string GetUPCDigit returns for the trimmed testdata is appended to
						// testdata on the template object itself. The field in
						// objtemplatedetailslist therefore keeps the longer value after this call.
						objtemplatedetail.testdata = objtemplatedetail.testdata + GetUPCDigit(Convert.ToString(objtemplatedetail.testdata.Trim()), openWith);
						// The barcode is built only when ValidateChecksumDigit returns true for
						// the extended testdata or openWith["Digit"] is true. Otherwise the field
						// is skipped without error.
						if (ValidateChecksumDigit(objtemplatedetail.testdata.Trim()) || openWith["Digit"])
						{
							BarcodeEAN barcodeEAN = new BarcodeEAN();
							int itemIndex = 0;
							// UPC-A has no delimiter handling. Each item's single value replaces
							// barcodeEAN.Code, so the last item's value is drawn.
							while (itemIndex < objdatasource.Count)
							{
								PropertyInfo property = type.GetProperty(objtemplatedetail.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim().ToLower());
								if (property == null)
								{
									property = type.GetProperty(objtemplatedetail.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim());
								}
								try
								{
									if (objtemplatedetail.datasourcetext.ToString().ToLower() == "static")
									{
										// Here a static value is testdata with the string from
										// GetUPCDigit already appended.
										objValue = objtemplatedetail.testdata.ToString();
									}
									else if (objtemplatedetail.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
									{
										DateTime now = DateTime.Now;
										objValue = now.ToString(ModGlobal.TimeStamp);
									}
									else if (objtemplatedetail.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
									{
										DateTime now = DateTime.Now;
										now = now.AddDays(ModGlobal.DateShift);
										objValue = now.ToString(Convert.ToString(ModGlobal.DataStamp));
									}
									else if (objtemplatedetail.datasourcetext.ToLower() == "salesprice")
									{
										objValue = property.GetValue((clsItemDetails)objdatasource[itemIndex]);
										bool isNumeric = double.TryParse(objValue.ToString(), out var _);
										objValue = ((!isNumeric) ? objValue.ToString() : Convert.ToDouble(objValue.ToString()).ToString("N2"));
									}
									else if (objtemplatedetail.datasourcetext.ToLower() == "lotno")
									{
										objValue = pstrlotno;
									}
									else if (objtemplatedetail.datasourcetext.ToLower() == "entry2")
									{
										objValue = Entry2;
									}
									else if (objtemplatedetail.datasourcetext.ToLower() == "qtyonlabel")
									{
										objValue = pstrqtyonlable;
									}
									else if (objtemplatedetail.datasourcetext.ToLower() == "itemname".ToLower() && ((clsItemDetails)objdatasource[itemIndex]).subitemof != null && qBConfiguration.GetLabelConfigSettings("SubItemOfBarcode") == "1")
									{
										objValue = ((clsItemDetails)objdatasource[itemIndex]).subitemof.ToString() + ":" + ((clsItemDetails)objdatasource[itemIndex]).itemname.ToString();
									}
									else
									{
										objValue = property.GetValue((clsItemDetails)objdatasource[itemIndex]);
									}
								}
								catch (Exception)
								{
									objValue = string.Empty;
									try
									{
										string customValue = string.Empty;
										foreach (clsItemDetails dataItem in objdatasource)
										{
											if (dataItem.CustomItem.ContainsKey(objtemplatedetail.datasourcetext.ToString().Trim().ToUpper()))
											{
												dataItem.CustomItem.TryGetValue(objtemplatedetail.datasourcetext.ToString().Trim().ToUpper(), out customValue);
												objValue = customValue;
											}
											else if (dataItem.CustomItem.ContainsKey(objtemplatedetail.datasource.Trim().ToUpper()))
											{
												dataItem.CustomItem.TryGetValue(objtemplatedetail.datasource.Trim().ToUpper(), out customValue);
												objValue = customValue;
											}
											else
											{
												objValue = string.Empty;
											}
										}
									}
									catch (Exception)
									{
										objValue = string.Empty;
									}
								}
								// Only salesprice is reformatted. Every other value goes through
								// Convert.ToString, which turns null into an empty string.
								if (objtemplatedetail.datasourcetext.ToLower().Trim() == "salesprice")
								{
									bool isNumeric = double.TryParse(Convert.ToString(objValue).Trim(), out var _);
									barcodeEAN.Code = ((!isNumeric) ? Convert.ToString(objValue) : Convert.ToDouble(objValue.ToString()).ToString("N2"));
								}
								else
								{
									barcodeEAN.Code = Convert.ToString(objValue);
								}
								itemIndex++;
							}
							// CodeType UPCA makes BarcodeEAN draw a UPC-A symbol from Code.
							barcodeEAN.StartStopText = false;
							barcodeEAN.CodeType = Barcode.UPCA;
							barcodeEAN.Extended = true;
							try
							{
								// An empty code leaves the barcode off, and so does any exception
								// raised while building or placing the image.
								if (barcodeEAN.Code != null && barcodeEAN.Code != string.Empty)
								{
									if (fontsize == 0f || !Convert.ToBoolean(objtemplatedetail.barcharvisible) || !Convert.ToBoolean(objtemplatedetail.barcharvisible))
									{
										barcodeEAN.Font = null;
									}
									else
									{
										barcodeEAN.Baseline = ((Convert.ToInt32(objtemplatedetail.DataCharView) != 0) ? Convert.ToSingle(fontsize) : Convert.ToSingle(-(Convert.ToInt32(fontsize) / 4)));
										switch (Convert.ToInt32(objtemplatedetail.DataCharAlign))
										{
										case 0:
											barcodeEAN.TextAlignment = 0;
											break;
										case 1:
											barcodeEAN.TextAlignment = 1;
											break;
										case 2:
											barcodeEAN.TextAlignment = 2;
											break;
										default:
											barcodeEAN.TextAlignment = 1;
											break;
										}
										barcodeEAN.Font = BaseFont.CreateFont("Helvetica", "Cp1252", false);
										barcodeEAN.Size = fontsize;
									}
									// As with Code 128, X is the narrowest bar width taken
									// directly from imgwidth. The image height is then forced to
									// imgHeight.
									barcodeEAN.X = Convert.ToSingle(objtemplatedetail.imgwidth);
									iTextSharp.text.Image barcodeImage = barcodeEAN.CreateImageWithBarcode(pcb, BaseColor.BLACK, BaseColor.BLACK);
									barcodeImage.ScaleAbsolute(barcodeImage.Width, imgHeight.Value);
									if (objtemplatedetail.LabelAlign == "1")
									{
										if (Convert.ToSingle(objtemplatedetail.orientation) == 0f)
										{
											barcodeImage.SetAbsolutePosition(pageWidth / 2f - barcodeImage.Width / 2f, y);
										}
										else if (Convert.ToSingle(objtemplatedetail.orientation) == 90f)
										{
											barcodeImage.SetAbsolutePosition(x, pageHeight / 2f - barcodeImage.Width / 2f);
										}
										else if (Convert.ToSingle(objtemplatedetail.orientation) == 180f)
										{
											barcodeImage.SetAbsolutePosition(pageWidth / 2f - barcodeImage.Width / 2f, y);
										}
										else if (Convert.ToSingle(objtemplatedetail.orientation) == 270f)
										{
											barcodeImage.SetAbsolutePosition(x, pageHeight / 2f - barcodeImage.Width / 2f);
										}
										else
										{
											barcodeImage.SetAbsolutePosition(x, y);
										}
									}
									else
									{
										barcodeImage.SetAbsolutePosition(x, y);
									}
									barcodeImage.RotationDegrees = ((objtemplatedetail.orientation != "") ? Convert.ToSingle(objtemplatedetail.orientation) : 0f);
									pcb.AddImage(barcodeImage);
								}
							}
							catch (Exception)
							{
							}
						}
					}
					else if (objtemplatedetail.barcodetype.ToString().ToLower() == "code39")
					{
						// Code 39 follows the Code 128 branch step by step. One Barcode39 has its
						// Code overwritten for each item, with the same token and keyword handling
						// and the same text, size and centring rules.
						Barcode39 barcode = new Barcode39();
						int itemIndex = 0;
						while (itemIndex < objdatasource.Count)
						{
							StringBuilder valueBuilder = new StringBuilder();
							if (!string.IsNullOrEmpty(objtemplatedetail.delimiter))
							{
								tokens = new List<string>();
								int static1Served = 0;
								string delimiter = objtemplatedetail.delimiter;
								string delimitedSource = objtemplatedetail.datasource.Replace(objtemplatedetail.delimiter, "~");
								tokens = delimitedSource.Split('~').ToList();
								foreach (string token in tokens)
								{
									PropertyInfo property = type.GetProperty(token.ToString().Replace(Environment.NewLine, string.Empty).Trim().ToLower());
									if (property == null)
									{
										property = type.GetProperty(token.ToString().Replace(Environment.NewLine, string.Empty).Trim());
									}
									try
									{
										if (token.ToString().ToLower() == "static")
										{
											objValue = objtemplatedetail.testdata.ToString();
										}
										else if (token.ToString().ToLower() == "Static1".ToLower())
										{
											string delimitedSourceText = objtemplatedetail.datasourcetext.Replace(objtemplatedetail.delimiter, "~");
											List<string> sourcePieces = delimitedSourceText.Split('~').ToList();
											int pieceIndex = 0;
											foreach (string piece in sourcePieces)
											{
												string[] pieceParts = piece.Split('∬');
												if (pieceParts.Length > 1)
												{
													if (pieceIndex == static1Served)
													{
														objValue = pieceParts[1];
														static1Served++;
														break;
													}
													pieceIndex++;
												}
											}
										}
										else if (token.ToString().ToLower() == "TimeStamp".ToLower())
										{
											DateTime now = DateTime.Now;
											objValue = now.ToString(ModGlobal.TimeStamp);
										}
										else if (token.ToString().ToLower() == "DateStamp".ToLower())
										{
											DateTime now = DateTime.Now;
											now = now.AddDays(ModGlobal.DateShift);
											objValue = now.ToString(Convert.ToString(ModGlobal.DataStamp));
										}
										else if (objtemplatedetail.datasourcetext.ToLower() == "itemname".ToLower() && ((clsItemDetails)objdatasource[itemIndex]).subitemof != null && qBConfiguration.GetLabelConfigSettings("SubItemOfBarcode") == "1")
										{
											objValue = ((clsItemDetails)objdatasource[itemIndex]).subitemof.ToString() + ":" + ((clsItemDetails)objdatasource[itemIndex]).itemname.ToString();
										}
										else
										{
											objValue = property.GetValue((clsItemDetails)objdatasource[itemIndex]);
										}
									}
									catch (Exception)
									{
										objValue = string.Empty;
										try
										{
											string customValue = string.Empty;
											foreach (clsItemDetails dataItem in objdatasource)
											{
												if (dataItem.CustomItem.ContainsKey(token.ToString().Trim().ToUpper()))
												{
													dataItem.CustomItem.TryGetValue(token.ToString().Trim().ToUpper(), out customValue);
													objValue = customValue;
												}
												else if (dataItem.CustomItem.ContainsKey(objtemplatedetail.datasource.Trim().ToUpper()))
												{
													dataItem.CustomItem.TryGetValue(objtemplatedetail.datasource.Trim().ToUpper(), out customValue);
													objValue = customValue;
												}
												else
												{
													objValue = string.Empty;
												}
											}
										}
										catch (Exception)
										{
											objValue = string.Empty;
										}
									}
									if (!string.IsNullOrEmpty(Convert.ToString(objValue)))
									{
										valueBuilder.Append(objValue);
										valueBuilder.Append(delimiter);
									}
								}
								if (valueBuilder.Length != 0)
								{
									objValue = valueBuilder.ToString().Remove(valueBuilder.Length - objtemplatedetail.delimiter.Length, objtemplatedetail.delimiter.Length);
									objValue = objValue.ToString().Replace("∬∬", "");
									objValue = objValue.ToString().Replace("--", " ");
								}
							}
							else
							{
								PropertyInfo property = type.GetProperty(objtemplatedetail.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim().ToLower());
								if (property == null)
								{
									property = type.GetProperty(objtemplatedetail.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim());
								}
								try
								{
									if (objtemplatedetail.datasourcetext.ToString().ToLower() == "static")
									{
										objValue = objtemplatedetail.testdata.ToString();
									}
									else if (objtemplatedetail.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
									{
										DateTime now = DateTime.Now;
										objValue = now.ToString(ModGlobal.TimeStamp);
									}
									else if (objtemplatedetail.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
									{
										DateTime now = DateTime.Now;
										now = now.AddDays(ModGlobal.DateShift);
										objValue = now.ToString(Convert.ToString(ModGlobal.DataStamp));
									}
									else if (objtemplatedetail.datasourcetext.ToLower() == "salesprice")
									{
										objValue = property.GetValue((clsItemDetails)objdatasource[itemIndex]);
										bool isNumeric = double.TryParse(objValue.ToString(), out var _);
										objValue = ((!isNumeric) ? objValue.ToString() : Convert.ToDouble(objValue.ToString()).ToString("N2"));
									}
									else if (objtemplatedetail.datasourcetext.ToLower() == "lotno")
									{
										objValue = pstrlotno;
									}
									else if (objtemplatedetail.datasourcetext.ToLower() == "entry2")
									{
										objValue = Entry2;
									}
									else if (objtemplatedetail.datasourcetext.ToLower() == "qtyonlabel")
									{
										objValue = pstrqtyonlable;
									}
									else if (objtemplatedetail.datasourcetext.ToLower() == "itemname".ToLower() && ((clsItemDetails)objdatasource[itemIndex]).subitemof != null && qBConfiguration.GetLabelConfigSettings("SubItemOfBarcode") == "1")
									{
										objValue = ((clsItemDetails)objdatasource[itemIndex]).subitemof.ToString() + ":" + ((clsItemDetails)objdatasource[itemIndex]).itemname.ToString();
									}
									else
									{
										objValue = property.GetValue((clsItemDetails)objdatasource[itemIndex]);
									}
								}
								catch (Exception)
								{
									objValue = string.Empty;
									try
									{
										string customValue = string.Empty;
										foreach (clsItemDetails dataItem in objdatasource)
										{
											if (dataItem.CustomItem.ContainsKey(objtemplatedetail.datasourcetext.ToString().Trim().ToUpper()))
											{
												dataItem.CustomItem.TryGetValue(objtemplatedetail.datasourcetext.ToString().Trim().ToUpper(), out customValue);
												objValue = customValue;
											}
											else if (dataItem.CustomItem.ContainsKey(objtemplatedetail.datasource.Trim().ToUpper()))
											{
												dataItem.CustomItem.TryGetValue(objtemplatedetail.datasource.Trim().ToUpper(), out customValue);
												objValue = customValue;
											}
											else
											{
												objValue = string.Empty;
											}
										}
									}
									catch (Exception)
									{
										objValue = string.Empty;
									}
								}
							}
							// Unlike Code 128, lotno, entry2 and qtyonlabel get no separate write
							// to Code here. Their values have already reached objValue in the
							// lookup above.
							if (objtemplatedetail.datasourcetext.ToLower() == "salesprice" && objValue != null)
							{
								bool isNumeric = double.TryParse(objValue.ToString(), out var _);
								barcode.Code = ((!isNumeric) ? ((objValue != null) ? objValue.ToString() : string.Empty) : Convert.ToDouble(objValue.ToString()).ToString("N2"));
							}
							else
							{
								barcode.Code = ((objValue != null) ? objValue.ToString() : string.Empty);
							}
							itemIndex++;
						}
						// StartStopText false keeps the asterisk start and stop characters out of
						// the printed text. Extended lets Barcode39 encode full ASCII through
						// character pairs.
						barcode.StartStopText = false;
						barcode.Extended = true;
						try
						{
							if (barcode.Code != null && barcode.Code != string.Empty)
							{
								if (fontsize == 0f || !Convert.ToBoolean(objtemplatedetail.barcharvisible))
								{
									barcode.Font = null;
								}
								else
								{
									barcode.Baseline = ((Convert.ToInt32(objtemplatedetail.DataCharView) != 0) ? Convert.ToSingle(fontsize) : Convert.ToSingle(-(Convert.ToInt32(fontsize) / 4)));
									switch (Convert.ToInt32(objtemplatedetail.DataCharAlign))
									{
									case 0:
										barcode.TextAlignment = 0;
										break;
									case 1:
										barcode.TextAlignment = 1;
										break;
									case 2:
										barcode.TextAlignment = 2;
										break;
									default:
										barcode.TextAlignment = 1;
										break;
									}
									barcode.Font = BaseFont.CreateFont("Helvetica", "Cp1252", false);
									barcode.Size = fontsize;
								}
								barcode.X = Convert.ToSingle(objtemplatedetail.imgwidth);
								iTextSharp.text.Image barcodeImage = barcode.CreateImageWithBarcode(pcb, BaseColor.BLACK, BaseColor.BLACK);
								barcodeImage.ScaleAbsolute(barcodeImage.Width, imgHeight.Value);
								if (objtemplatedetail.LabelAlign == "1")
								{
									if (Convert.ToSingle(objtemplatedetail.orientation) == 0f)
									{
										barcodeImage.SetAbsolutePosition(pageWidth / 2f - barcodeImage.Width / 2f, y);
									}
									else if (Convert.ToSingle(objtemplatedetail.orientation) == 90f)
									{
										barcodeImage.SetAbsolutePosition(x, pageHeight / 2f - barcodeImage.Width / 2f);
									}
									else if (Convert.ToSingle(objtemplatedetail.orientation) == 180f)
									{
										barcodeImage.SetAbsolutePosition(pageWidth / 2f - barcodeImage.Width / 2f, y);
									}
									else if (Convert.ToSingle(objtemplatedetail.orientation) == 270f)
									{
										barcodeImage.SetAbsolutePosition(x, pageHeight / 2f - barcodeImage.Width / 2f);
									}
									else
									{
										barcodeImage.SetAbsolutePosition(x, y);
									}
								}
								else
								{
									barcodeImage.SetAbsolutePosition(x, y);
								}
								barcodeImage.RotationDegrees = ((objtemplatedetail.orientation != "") ? Convert.ToSingle(objtemplatedetail.orientation) : 0f);
								pcb.AddImage(barcodeImage);
							}
						}
						catch (Exception)
						{
						}
					}
				}
				else
				{
					// lineBreakEnabled records the LineBreakEnable setting. isDescription marks a
					// field whose datasource or datasourcetext contains "desc". Both must be set
					// before embedded newlines split the text.
					bool lineBreakEnabled = false;
					bool isDescription = false;
					// FontType "0" to "13" picks one of iText's built-in fonts by name. A null
					// FontType counts as "0", and any other value falls back to Helvetica.
					string resourceName = "Helvetica";
					string fontType = objtemplatedetail.FontType;
					if (fontType == null)
					{
						fontType = "0";
					}
					// FontColor "0" to "12" picks a fixed iText colour. A null or unknown value
					// gives black.
					BaseColor baseColor = BaseColor.BLACK;
					string fontColor = objtemplatedetail.FontColor;
					if (fontColor == null)
					{
						fontColor = "0";
					}
					switch (fontType)
					{
					case "0":
						resourceName = "Helvetica";
						break;
					case "1":
						resourceName = "Helvetica-Bold";
						break;
					case "2":
						resourceName = "Helvetica-BoldOblique";
						break;
					case "3":
						resourceName = "Helvetica-Oblique";
						break;
					case "4":
						resourceName = "Courier";
						break;
					case "5":
						resourceName = "Courier-Bold";
						break;
					case "6":
						resourceName = "Courier-BoldOblique";
						break;
					case "7":
						resourceName = "Courier-Oblique";
						break;
					case "8":
						resourceName = "Times-Roman";
						break;
					case "9":
						resourceName = "Times-Bold";
						break;
					case "10":
						resourceName = "Times-BoldItalic";
						break;
					case "11":
						resourceName = "Times-Italic";
						break;
					case "12":
						resourceName = "Symbol";
						break;
					case "13":
						resourceName = "ZapfDingbats";
						break;
					default:
						resourceName = "Helvetica";
						break;
					}
					switch (fontColor)
					{
					case "0":
						baseColor = BaseColor.BLACK;
						break;
					case "1":
						baseColor = BaseColor.GREEN;
						break;
					case "2":
						baseColor = BaseColor.WHITE;
						break;
					case "3":
						baseColor = BaseColor.MAGENTA;
						break;
					case "4":
						baseColor = BaseColor.PINK;
						break;
					case "5":
						baseColor = BaseColor.GRAY;
						break;
					case "6":
						baseColor = BaseColor.BLUE;
						break;
					case "7":
						baseColor = BaseColor.CYAN;
						break;
					case "8":
						baseColor = BaseColor.DARK_GRAY;
						break;
					case "9":
						baseColor = BaseColor.LIGHT_GRAY;
						break;
					case "10":
						baseColor = BaseColor.ORANGE;
						break;
					case "11":
						baseColor = BaseColor.RED;
						break;
					case "12":
						baseColor = BaseColor.YELLOW;
						break;
					default:
						baseColor = BaseColor.BLACK;
						break;
					}
					// Fill colour, text block and font are set once per field, before the item
					// loop, so every item of this field shares them.
					pcb.SetColorFill(baseColor);
					pcb.BeginText();
					// FontFactory.GetFont resolves the built-in font name, and its BaseFont is
					// used at fontsize points. An empty fontsize gives size 0.
					pcb.SetFontAndSize(FontFactory.GetFont(resourceName).BaseFont, fontsize);
					// The text matrix starts at x and y, but every ShowTextAligned call below
					// passes its own position and rotation.
					pcb.SetTextMatrix(x, y);
					int itemIndex = 0;
					// Every item is drawn from the same starting position, so several items print
					// over each other in this field.
					while (itemIndex < objdatasource.Count)
					{
						StringBuilder valueBuilder = new StringBuilder();
						if (!string.IsNullOrEmpty(objtemplatedetail.delimiter))
						{
							tokens = new List<string>();
							int static1Served = 0;
							string delimiter = objtemplatedetail.delimiter;
							string delimitedSource = objtemplatedetail.datasource.Replace(objtemplatedetail.delimiter, "~");
							tokens = delimitedSource.Split('~').ToList();
							foreach (string token in tokens)
							{
								PropertyInfo property = type.GetProperty(token.ToString().Replace(Environment.NewLine, string.Empty).Trim().ToLower());
								if (property == null)
								{
									property = type.GetProperty(token.ToString().Replace(Environment.NewLine, string.Empty).Trim());
								}
								try
								{
									if (token.ToString().ToLower() == "static")
									{
										objValue = objtemplatedetail.testdata.ToString();
									}
									else if (token.ToString().ToLower() == "Static1".ToLower())
									{
										string delimitedSourceText = objtemplatedetail.datasourcetext.Replace(objtemplatedetail.delimiter, "~");
										List<string> sourcePieces = delimitedSourceText.Split('~').ToList();
										int pieceIndex = 0;
										foreach (string piece in sourcePieces)
										{
											string[] pieceParts = piece.Split('∬');
											if (pieceParts.Length > 1)
											{
												if (pieceIndex == static1Served)
												{
													objValue = pieceParts[1];
													static1Served++;
													break;
												}
												pieceIndex++;
											}
										}
									}
									else if (token.ToString().ToLower() == "TimeStamp".ToLower())
									{
										DateTime now = DateTime.Now;
										objValue = now.ToString(ModGlobal.TimeStamp);
									}
									else if (token.ToString().ToLower() == "DateStamp".ToLower())
									{
										DateTime now = DateTime.Now;
										now = now.AddDays(ModGlobal.DateShift);
										objValue = now.ToString(Convert.ToString(ModGlobal.DataStamp));
									}
									else if (token.ToString().ToLower() == "description" || token.ToString().ToLower() == "purchasedesc")
									{
										// Description and purchasedesc are read from the item and
										// can be trimmed around a marker. A null value with no
										// trim text throws on ToString and goes to the CustomItem
										// fallback.
										object trimSource = property.GetValue((clsItemDetails)objdatasource[itemIndex]);
										if (objtemplatedetail.trimTextValue != null && objtemplatedetail.trimTextValue != "")
										{
											string trimText = objtemplatedetail.trimTextValue;
											string trimText1 = ((objtemplatedetail.trimTextValue1 != null) ? objtemplatedetail.trimTextValue1 : "");
											string selection = objtemplatedetail.trimSelection;
											if (trimSource != null && trimSource.ToString() != "")
											{
												// The text is split on trimTextValue, or on
												// trimTextValue1 when the first marker is absent.
												// With " - " and "Red Shirt - Large", trimafter
												// gives "Large" and trimbefore gives "Red Shirt".
												// Only the first two pieces are used, so text after
												// a second marker is dropped.
												string[] trimParts = trimSource.ToString().Split(new string[1] { trimText }, StringSplitOptions.None);
												if (trimParts.Length <= 1 && trimText1 != "")
												{
													trimParts = trimSource.ToString().Split(new string[1] { trimText1 }, StringSplitOptions.None);
												}
												if (trimParts.Length > 1 && selection == "trimafter")
												{
													objValue = trimParts[1].ToString();
												}
												else if (trimParts.Length > 1 && selection == "trimbefore")
												{
													objValue = trimParts[0].ToString();
												}
												else
												{
													objValue = trimSource.ToString();
												}
											}
											else
											{
												objValue = "";
											}
										}
										else
										{
											objValue = trimSource.ToString();
										}
									}
									else
									{
										objValue = property.GetValue((clsItemDetails)objdatasource[itemIndex]);
									}
								}
								catch (Exception)
								{
									objValue = string.Empty;
									try
									{
										string customValue = string.Empty;
										foreach (clsItemDetails dataItem in objdatasource)
										{
											if (dataItem.CustomItem.ContainsKey(token.ToString().Trim().ToUpper()))
											{
												dataItem.CustomItem.TryGetValue(token.ToString().Trim().ToUpper(), out customValue);
												objValue = customValue;
											}
											else if (dataItem.CustomItem.ContainsKey(objtemplatedetail.datasource.Trim().ToUpper()))
											{
												dataItem.CustomItem.TryGetValue(objtemplatedetail.datasource.Trim().ToUpper(), out customValue);
												objValue = customValue;
											}
											else
											{
												objValue = string.Empty;
											}
										}
									}
									catch (Exception)
									{
										objValue = string.Empty;
									}
								}
								if (!string.IsNullOrEmpty(Convert.ToString(objValue)))
								{
									valueBuilder.Append(objValue);
									valueBuilder.Append(delimiter);
								}
							}
							if (valueBuilder.Length != 0)
							{
								objValue = valueBuilder.ToString().Remove(valueBuilder.Length - objtemplatedetail.delimiter.Length, objtemplatedetail.delimiter.Length);
								objValue = objValue.ToString().Replace("∬∬", "");
								objValue = objValue.ToString().Replace("--", " ");
							}
						}
						else
						{
							// Without a delimiter, the text path uses the same keywords as the
							// barcodes plus the description trimming.
							PropertyInfo property = type.GetProperty(objtemplatedetail.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim().ToLower());
							if (property == null)
							{
								property = type.GetProperty(objtemplatedetail.datasourcetext.ToString().Replace(Environment.NewLine, string.Empty).Trim());
							}
							try
							{
								if (objtemplatedetail.datasourcetext.ToString().ToLower() == "static")
								{
									objValue = objtemplatedetail.testdata.ToString();
								}
								else if (objtemplatedetail.datasourcetext.ToString().ToLower() == "TimeStamp".ToLower())
								{
									DateTime now = DateTime.Now;
									objValue = now.ToString(ModGlobal.TimeStamp);
								}
								else if (objtemplatedetail.datasourcetext.ToString().ToLower() == "DateStamp".ToLower())
								{
									DateTime now = DateTime.Now;
									now = now.AddDays(ModGlobal.DateShift);
									objValue = now.ToString(Convert.ToString(ModGlobal.DataStamp));
								}
								else if (objtemplatedetail.datasourcetext.ToLower() == "salesprice")
								{
									objValue = property.GetValue((clsItemDetails)objdatasource[itemIndex]);
									bool isNumeric = double.TryParse(objValue.ToString(), out var _);
									objValue = ((!isNumeric) ? objValue.ToString() : Convert.ToDouble(objValue.ToString()).ToString("N2"));
								}
								else if (objtemplatedetail.datasourcetext.ToLower() == "lotno")
								{
									objValue = pstrlotno;
								}
								else if (objtemplatedetail.datasourcetext.ToLower() == "entry2")
								{
									objValue = Entry2;
								}
								else if (objtemplatedetail.datasourcetext.ToLower() == "qtyonlabel")
								{
									objValue = pstrqtyonlable;
								}
								else if (objtemplatedetail.datasourcetext.ToLower() == "description" || objtemplatedetail.datasourcetext.ToLower() == "purchasedesc")
								{
									// The trimming rules are the same as in the token loop, here
									// applied to the field named by datasourcetext.
									object trimSource = property.GetValue((clsItemDetails)objdatasource[itemIndex]);
									if (objtemplatedetail.trimTextValue != null && objtemplatedetail.trimTextValue != "")
									{
										string trimText = objtemplatedetail.trimTextValue;
										string trimText1 = ((objtemplatedetail.trimTextValue1 != null) ? objtemplatedetail.trimTextValue1 : "");
										string selection = objtemplatedetail.trimSelection;
										if (trimSource != null && trimSource.ToString() != "")
										{
											string[] trimParts = trimSource.ToString().Split(new string[1] { trimText }, StringSplitOptions.None);
											if (trimParts.Length <= 1 && trimText1 != "")
											{
												trimParts = trimSource.ToString().Split(new string[1] { trimText1 }, StringSplitOptions.None);
											}
											if (trimParts.Length > 1 && selection == "trimafter")
											{
												objValue = trimParts[1].ToString();
											}
											else if (trimParts.Length > 1 && selection == "trimbefore")
											{
												objValue = trimParts[0].ToString();
											}
											else
											{
												objValue = trimSource.ToString();
											}
										}
										else
										{
											objValue = "";
										}
									}
									else
									{
										objValue = trimSource.ToString();
									}
								}
								else
								{
									objValue = property.GetValue((clsItemDetails)objdatasource[itemIndex]);
								}
							}
							catch (Exception)
							{
								objValue = string.Empty;
								try
								{
									string customValue = string.Empty;
									foreach (clsItemDetails dataItem in objdatasource)
									{
										if (dataItem.CustomItem.ContainsKey(objtemplatedetail.datasourcetext.ToString().Trim().ToUpper()))
										{
											dataItem.CustomItem.TryGetValue(objtemplatedetail.datasourcetext.ToString().Trim().ToUpper(), out customValue);
											objValue = customValue;
										}
										else if (dataItem.CustomItem.ContainsKey(objtemplatedetail.datasource.Trim().ToUpper()))
										{
											dataItem.CustomItem.TryGetValue(objtemplatedetail.datasource.Trim().ToUpper(), out customValue);
											objValue = customValue;
										}
										else
										{
											objValue = string.Empty;
										}
									}
								}
								catch (Exception)
								{
									objValue = string.Empty;
								}
							}
						}
						// The "desc" test checks the field's datasource and datasourcetext names,
						// not the value itself.
						if (objtemplatedetail.datasource.ToString().ToLower().Contains("desc") || objtemplatedetail.datasourcetext.ToString().ToLower().Contains("desc"))
						{
							isDescription = true;
						}
						// LineBreakEnable is read for every item. Once it is "1", lineBreakEnabled
						// stays true for the rest of this field.
						if (qBConfiguration.GetLabelConfigSettings("LineBreakEnable").ToString() == "1")
						{
							lineBreakEnabled = true;
						}
						if (objValue == null)
						{
							objValue = "";
						}
						// layoutMode selects how the value is drawn: 1 for wrapped text, 2 for
						// text split at a character, and 0 for a single line.
						int layoutMode = 0;
						// wordwrap must hold an integer. Text such as an empty string makes
						// Convert.ToInt32 throw, and nothing in the text branch catches it. A
						// positive wordwrap takes precedence over every other layout.
						if (Convert.ToInt32(objtemplatedetail.wordwrap) > 0 && objValue != null)
						{
							wrappedValue = WordWrap(objValue.ToString(), Convert.ToInt32(objtemplatedetail.wordwrap), fontsize);
							// wrappedTestData keeps the wrapped testdata; the centring blocks
							// below measure it instead of the item's own value.
							wrappedTestData = WordWrap(objtemplatedetail.testdata.ToString(), Convert.ToInt32(objtemplatedetail.wordwrap), fontsize);
							layoutMode = 1;
						}
						else if (isDescription && lineBreakEnabled && objValue != null && objValue.ToString().Contains("\n"))
						{
							// A description containing "\n" is split at those characters only when
							// LineBreakEnable is "1". The result is split on "\r\n" below.
							wrappedValue = LineBreakByChar(Convert.ToString(objValue), "\n", fontsize);
							layoutMode = 2;
						}
						else if (!string.IsNullOrWhiteSpace(objtemplatedetail.orientation) && Convert.ToInt32(objtemplatedetail.orientation) > 0 && objValue != null)
						{
							// A rotated field without a positive wordwrap still goes through
							// WordWrap, with that wordwrap value. Rotated text is therefore drawn
							// by the multi-line code.
							wrappedValue = WordWrap(objValue.ToString(), Convert.ToInt32(objtemplatedetail.wordwrap), fontsize);
							wrappedTestData = WordWrap(objtemplatedetail.testdata.ToString(), Convert.ToInt32(objtemplatedetail.wordwrap), fontsize);
							layoutMode = 1;
						}
						else if (!string.IsNullOrWhiteSpace(objtemplatedetail.linebreak) || (!string.IsNullOrWhiteSpace(objtemplatedetail.orientation) && Convert.ToInt32(objtemplatedetail.orientation) > 0 && objValue != null))
						{
							// Every whitespace character is removed before the split, so "AB
							// 12\r\nCD" reaches LineBreakByChar as "AB12CD", together with the
							// linebreak text.
							wrappedValue = LineBreakByChar(Regex.Replace(Convert.ToString(objValue), "\\s", ""), Convert.ToString(objtemplatedetail.linebreak), fontsize);
							layoutMode = 2;
						}
						if (layoutMode == 1)
						{
							// The text is split on "\r\n" only. A lone "\n" stays inside its line.
							string[] lines = wrappedValue.Split(new string[1] { "\r\n" }, StringSplitOptions.None);
							// The orientation must parse as a number. Only 30, 60, 90, 180, 270,
							// 45, 0 and 360 have a drawing block, so any other angle in this
							// layout draws nothing.
							if (Convert.ToSingle(objtemplatedetail.orientation) == 30f)
							{
								lineOffsetX = 0f;
								lineOffsetY = 0f;
								if (!string.IsNullOrWhiteSpace(objtemplatedetail.textAlign) && !string.IsNullOrWhiteSpace(objtemplatedetail.LabelAlign) && Convert.ToInt16(objtemplatedetail.LabelAlign) == 1 && Convert.ToInt16(objtemplatedetail.textAlign) == 3 && lines.Length != 0)
								{
									// OrderBy sorts the lines by length and Last takes the longest
									// one. Among lines of equal length, the one with the highest
									// index wins because the sort is stable.
									int longestLineIndex = lines.Select((lineText, li) => new { lineText.Length, Index = li }).OrderBy(entry => entry.Length).Last().Index;
									// frmgetsize is created for the longest line and the template
									// fontsize and is shown and hidden at once. Its valH text is
									// then parsed with Convert.ToInt16.
									frmgetsize sizeForm = new frmgetsize(lines[longestLineIndex].ToString(), objtemplatedetail.fontsize);
									sizeForm.Show();
									sizeForm.Hide();
									// x moves by valH divided by 3.5, so a valH of "35" moves the
									// text 10 points right. x is not reset between items, so with
									// several items the shift adds up.
									x += Convert.ToInt16(sizeForm.valH) / 3.5f;
									sizeForm.Close();
								}
								foreach (string line in lines)
								{
									if (!string.IsNullOrWhiteSpace(line))
									{
										// textAlign 0, 1 and 2 are passed to ShowTextAligned as
										// left, centre and right. A textAlign of 3, or a blank
										// one, falls back to left.
										int alignment = 0;
										if (!string.IsNullOrWhiteSpace(objtemplatedetail.textAlign) && Convert.ToInt16(objtemplatedetail.textAlign) != 3)
										{
											alignment = Convert.ToInt16(objtemplatedetail.textAlign);
										}
										pcb.ShowTextAligned(alignment, line, x + lineOffsetX, y - lineOffsetY, (objtemplatedetail.orientation != "") ? Convert.ToSingle(objtemplatedetail.orientation) : 0f);
									}
									// Each line steps 5 points right and 8 points down, following
									// the slant. Blank lines still take a step.
									lineOffsetX += 5f;
									lineOffsetY += 8f;
								}
							}
							else if (Convert.ToSingle(objtemplatedetail.orientation) == 60f)
							{
								lineOffsetX = 0f;
								lineOffsetY = 0f;
								if (!string.IsNullOrWhiteSpace(objtemplatedetail.textAlign) && !string.IsNullOrWhiteSpace(objtemplatedetail.LabelAlign) && Convert.ToInt16(objtemplatedetail.LabelAlign) == 1 && Convert.ToInt16(objtemplatedetail.textAlign) == 3 && lines.Length != 0)
								{
									int longestLineIndex = lines.Select((lineText, li) => new { lineText.Length, Index = li }).OrderBy(entry => entry.Length).Last().Index;
									frmgetsize sizeForm = new frmgetsize(lines[longestLineIndex].ToString(), objtemplatedetail.fontsize);
									sizeForm.Show();
									sizeForm.Hide();
									x += Convert.ToInt16(sizeForm.valH) / 3.5f;
									sizeForm.Close();
								}
								foreach (string line in lines)
								{
									if (!string.IsNullOrWhiteSpace(line))
									{
										int alignment = 0;
										if (!string.IsNullOrWhiteSpace(objtemplatedetail.textAlign) && Convert.ToInt16(objtemplatedetail.textAlign) != 3)
										{
											alignment = Convert.ToInt16(objtemplatedetail.textAlign);
										}
										pcb.ShowTextAligned(alignment, line, x + lineOffsetX, y - lineOffsetY, (objtemplatedetail.orientation != "") ? Convert.ToSingle(objtemplatedetail.orientation) : 0f);
									}
									// At 60 degrees, each line steps 8 points right and 6 points
									// down.
									lineOffsetX += 8f;
									lineOffsetY += 6f;
								}
							}
							else if (Convert.ToSingle(objtemplatedetail.orientation) == 90f)
							{
								// At 90 degrees the text runs upward, so the lines are stacked
								// along x. The first line sits fontsize points right of x, and
								// each later line sits one more fontsize to the right. fontsize
								// must be whole-number text here, because Convert.ToInt16 and
								// Convert.ToInt32 read the string and throw on "10.5".
								lineOffsetX = Convert.ToInt16(objtemplatedetail.fontsize);
								lineOffsetY = 0f;
								if (!string.IsNullOrWhiteSpace(objtemplatedetail.textAlign))
								{
									if (Convert.ToInt16(objtemplatedetail.textAlign) == 3)
									{
										foreach (string line in lines)
										{
											if (!string.IsNullOrWhiteSpace(line))
											{
												// textAlign 3 centres every line on the page's
												// vertical middle, at half the page height, and does
												// not use y.
												pcb.ShowTextAligned(1, line, x + lineOffsetX, pageHeight / 2f, 90f);
											}
											lineOffsetX += Convert.ToInt32(objtemplatedetail.fontsize);
										}
									}
									else if (!string.IsNullOrWhiteSpace(objtemplatedetail.LabelAlign) && Convert.ToInt16(objtemplatedetail.LabelAlign) == 1)
									{
										// The testdata, not the item value, is measured in Arial
										// Bold with a temporary form's Graphics. The size is in
										// screen pixels and is used as a PDF offset without
										// conversion.
										Form form = new Form();
										System.Drawing.Graphics graphics = form.CreateGraphics();
										Font font = new Font("Arial", fontsize, FontStyle.Bold);
										System.Drawing.Size size = graphics.MeasureString(wrappedTestData.ToString(), font).ToSize();
										font.Dispose();
										graphics.Dispose();
										form.Dispose();
										// Half the measured width uses integer division, so 101
										// gives 50. Subtracting it from half the page height makes
										// the text start that far below the middle.
										float startY = size.Width / 2;
										startY = pageHeight / 2f - startY;
										foreach (string line in lines)
										{
											if (!string.IsNullOrWhiteSpace(line))
											{
												pcb.ShowTextAligned(0, line, x + lineOffsetX, startY, 90f);
											}
											lineOffsetX += Convert.ToInt32(objtemplatedetail.fontsize);
										}
									}
								}
								// LabelAlign 0 with textAlign 1 centres the text on a point half
								// the measured width above y, so text of the measured width starts
								// at y.
								if (!string.IsNullOrWhiteSpace(objtemplatedetail.textAlign) && !string.IsNullOrWhiteSpace(objtemplatedetail.LabelAlign) && Convert.ToInt16(objtemplatedetail.LabelAlign) == 0 && Convert.ToInt16(objtemplatedetail.textAlign) == 1)
								{
									Form form = new Form();
									System.Drawing.Graphics graphics = form.CreateGraphics();
									Font font = new Font("Arial", fontsize, FontStyle.Bold);
									System.Drawing.Size size = graphics.MeasureString(wrappedTestData.ToString(), font).ToSize();
									font.Dispose();
									graphics.Dispose();
									form.Dispose();
									float centerY = size.Width / 2;
									centerY = y + centerY;
									foreach (string line in lines)
									{
										if (!string.IsNullOrWhiteSpace(line))
										{
											pcb.ShowTextAligned(1, line, x + lineOffsetX, centerY, 90f);
										}
										lineOffsetX += Convert.ToInt32(objtemplatedetail.fontsize);
									}
								}
								// A blank textAlign draws here, and a blank LabelAlign
								// reads as 0, as in the two checks above.
								if (string.IsNullOrWhiteSpace(objtemplatedetail.textAlign) || (Convert.ToInt16(objtemplatedetail.textAlign) != 3 && (string.IsNullOrWhiteSpace(objtemplatedetail.LabelAlign) || Convert.ToInt16(objtemplatedetail.LabelAlign) != 1) && Convert.ToInt16(objtemplatedetail.textAlign) != 1))
								{
									foreach (string line in lines)
									{
										if (!string.IsNullOrWhiteSpace(line))
										{
											int alignment = 0;
											if (!string.IsNullOrWhiteSpace(objtemplatedetail.textAlign) && Convert.ToInt16(objtemplatedetail.textAlign) != 3)
											{
												alignment = Convert.ToInt16(objtemplatedetail.textAlign);
											}
											pcb.ShowTextAligned(alignment, line, x + lineOffsetX, y + lineOffsetY, (objtemplatedetail.orientation != "") ? Convert.ToSingle(objtemplatedetail.orientation) : 0f);
										}
										lineOffsetX += Convert.ToInt32(objtemplatedetail.fontsize);
									}
								}
							}
							else if (Convert.ToSingle(objtemplatedetail.orientation) == 180f)
							{
								// At 180 degrees the lines step down by fontsize; the -2 moves x
								// only in the last block, which is the only one that reads
								// lineOffsetX.
								lineOffsetX = -2f;
								lineOffsetY = 0f;
								if (!string.IsNullOrWhiteSpace(objtemplatedetail.textAlign))
								{
									if (Convert.ToInt16(objtemplatedetail.textAlign) == 3)
									{
										foreach (string line in lines)
										{
											if (!string.IsNullOrWhiteSpace(line))
											{
												// textAlign 3 centres each line across the page
												// width and does not use x. These lines are drawn in
												// their original order, before the reversal.
												pcb.ShowTextAligned(1, line, pageWidth / 2f, y - lineOffsetY, 180f);
											}
											lineOffsetY += Convert.ToInt32(objtemplatedetail.fontsize);
										}
									}
									else if (!string.IsNullOrWhiteSpace(objtemplatedetail.LabelAlign) && Convert.ToInt16(objtemplatedetail.LabelAlign) == 1)
									{
										Form form = new Form();
										System.Drawing.Graphics graphics = form.CreateGraphics();
										Font font = new Font("Arial", fontsize, FontStyle.Bold);
										System.Drawing.Size size = graphics.MeasureString(wrappedTestData.ToString(), font).ToSize();
										font.Dispose();
										graphics.Dispose();
										form.Dispose();
										// At 180 degrees the text reads right to left, so starting
										// half the measured width right of the page centre centres
										// it. A width of 80 starts the text 40 points right of the
										// centre.
										float startX = size.Width / 2;
										startX = pageWidth / 2f + startX;
										foreach (string line in lines)
										{
											if (!string.IsNullOrWhiteSpace(line))
											{
												pcb.ShowTextAligned(0, line, startX, y - lineOffsetY, 180f);
											}
											lineOffsetY += Convert.ToInt32(objtemplatedetail.fontsize);
										}
									}
								}
								// The lines are reversed before the last two blocks, so the last
								// wrapped line is drawn at y and the earlier lines below it.
								Array.Reverse(lines);
								if (!string.IsNullOrWhiteSpace(objtemplatedetail.textAlign) && !string.IsNullOrWhiteSpace(objtemplatedetail.LabelAlign) && Convert.ToInt16(objtemplatedetail.LabelAlign) == 0 && Convert.ToInt16(objtemplatedetail.textAlign) == 1)
								{
									Form form = new Form();
									System.Drawing.Graphics graphics = form.CreateGraphics();
									Font font = new Font("Arial", fontsize, FontStyle.Bold);
									System.Drawing.Size size = graphics.MeasureString(wrappedTestData.ToString(), font).ToSize();
									font.Dispose();
									graphics.Dispose();
									form.Dispose();
									// The text is centred on x minus half the measured width, so
									// text of that width spans from x leftwards.
									float centerX = size.Width / 2;
									centerX = x - centerX;
									foreach (string line in lines)
									{
										if (!string.IsNullOrWhiteSpace(line))
										{
											pcb.ShowTextAligned(1, line, centerX, y - lineOffsetY, 180f);
										}
										lineOffsetY += Convert.ToInt32(objtemplatedetail.fontsize);
									}
								}
								if (string.IsNullOrWhiteSpace(objtemplatedetail.textAlign) || (Convert.ToInt16(objtemplatedetail.textAlign) != 3 && (string.IsNullOrWhiteSpace(objtemplatedetail.LabelAlign) || Convert.ToInt16(objtemplatedetail.LabelAlign) != 1) && Convert.ToInt16(objtemplatedetail.textAlign) != 1))
								{
									foreach (string line in lines)
									{
										if (!string.IsNullOrWhiteSpace(line))
										{
											int alignment = 0;
											if (!string.IsNullOrWhiteSpace(objtemplatedetail.textAlign) && Convert.ToInt16(objtemplatedetail.textAlign) != 3)
											{
												alignment = Convert.ToInt16(objtemplatedetail.textAlign);
											}
											pcb.ShowTextAligned(alignment, line, x + lineOffsetX, y - lineOffsetY, (objtemplatedetail.orientation != "") ? Convert.ToSingle(objtemplatedetail.orientation) : 0f);
										}
										lineOffsetY += Convert.ToInt32(objtemplatedetail.fontsize);
									}
								}
							}
							else if (Convert.ToSingle(objtemplatedetail.orientation) == 270f)
							{
								// At 270 degrees the text runs downward and the lines stack to the
								// left of x. The first line is 18 points left of x, and each later
								// line one more fontsize to the left.
								lineOffsetX = 18f;
								lineOffsetY = 0f;
								if (!string.IsNullOrWhiteSpace(objtemplatedetail.textAlign))
								{
									if (Convert.ToInt16(objtemplatedetail.textAlign) == 3)
									{
										foreach (string line in lines)
										{
											if (!string.IsNullOrWhiteSpace(line))
											{
												// textAlign 3 centres each line on the page's
												// vertical middle, as at 90 degrees, with the text
												// reading downward.
												pcb.ShowTextAligned(1, line, x - lineOffsetX, pageHeight / 2f, 270f);
											}
											lineOffsetX += Convert.ToInt32(objtemplatedetail.fontsize);
										}
									}
									else if (!string.IsNullOrWhiteSpace(objtemplatedetail.LabelAlign) && Convert.ToInt16(objtemplatedetail.LabelAlign) == 1)
									{
										Form form = new Form();
										System.Drawing.Graphics graphics = form.CreateGraphics();
										Font font = new Font("Arial", fontsize, FontStyle.Bold);
										System.Drawing.Size size = graphics.MeasureString(wrappedTestData.ToString(), font).ToSize();
										font.Dispose();
										graphics.Dispose();
										form.Dispose();
										// Text at 270 degrees reads downward, so starting half the
										// measured width above the page's middle centres it.
										float startY = size.Width / 2;
										startY = pageHeight / 2f + startY;
										foreach (string line in lines)
										{
											if (!string.IsNullOrWhiteSpace(line))
											{
												pcb.ShowTextAligned(0, line, x - lineOffsetX, startY, 270f);
											}
											lineOffsetX += Convert.ToInt32(objtemplatedetail.fontsize);
										}
									}
								}
								if (!string.IsNullOrWhiteSpace(objtemplatedetail.textAlign) && !string.IsNullOrWhiteSpace(objtemplatedetail.LabelAlign) && Convert.ToInt16(objtemplatedetail.LabelAlign) == 0 && Convert.ToInt16(objtemplatedetail.textAlign) == 1)
								{
									Form form = new Form();
									System.Drawing.Graphics graphics = form.CreateGraphics();
									Font font = new Font("Arial", fontsize, FontStyle.Bold);
									System.Drawing.Size size = graphics.MeasureString(wrappedTestData.ToString(), font).ToSize();
									font.Dispose();
									graphics.Dispose();
									form.Dispose();
									// The centre is y minus half the measured width, so text of
									// that width starts at y and runs down.
									float centerY = size.Width / 2;
									centerY = y - centerY;
									foreach (string line in lines)
									{
										if (!string.IsNullOrWhiteSpace(line))
										{
											pcb.ShowTextAligned(1, line, x - lineOffsetX, centerY, 270f);
										}
										lineOffsetX += Convert.ToInt32(objtemplatedetail.fontsize);
									}
								}
								if (string.IsNullOrWhiteSpace(objtemplatedetail.textAlign) || (Convert.ToInt16(objtemplatedetail.textAlign) != 3 && (string.IsNullOrWhiteSpace(objtemplatedetail.LabelAlign) || Convert.ToInt16(objtemplatedetail.LabelAlign) != 1) && Convert.ToInt16(objtemplatedetail.textAlign) != 1))
								{
									foreach (string line in lines)
									{
										if (!string.IsNullOrWhiteSpace(line))
										{
											int alignment = 0;
											if (!string.IsNullOrWhiteSpace(objtemplatedetail.textAlign) && Convert.ToInt16(objtemplatedetail.textAlign) != 3)
											{
												alignment = Convert.ToInt16(objtemplatedetail.textAlign);
											}
											pcb.ShowTextAligned(alignment, line, x - lineOffsetX, y - lineOffsetY, (objtemplatedetail.orientation != "") ? Convert.ToSingle(objtemplatedetail.orientation) : 0f);
										}
										lineOffsetX += Convert.ToInt32(objtemplatedetail.fontsize);
									}
								}
							}
							else if (Convert.ToSingle(objtemplatedetail.orientation) == 45f)
							{
								// At 45 degrees, each line steps 7 points right and 7 points down.
								lineOffsetX = 0f;
								lineOffsetY = 0f;
								if (!string.IsNullOrWhiteSpace(objtemplatedetail.textAlign) && !string.IsNullOrWhiteSpace(objtemplatedetail.LabelAlign) && Convert.ToInt16(objtemplatedetail.LabelAlign) == 1 && Convert.ToInt16(objtemplatedetail.textAlign) == 3 && lines.Length != 0)
								{
									int longestLineIndex = lines.Select((lineText, li) => new { lineText.Length, Index = li }).OrderBy(entry => entry.Length).Last().Index;
									frmgetsize sizeForm = new frmgetsize(lines[longestLineIndex].ToString(), objtemplatedetail.fontsize);
									sizeForm.Show();
									sizeForm.Hide();
									x += Convert.ToInt16(sizeForm.valH) / 3.5f;
									sizeForm.Close();
								}
								foreach (string line in lines)
								{
									if (!string.IsNullOrWhiteSpace(line))
									{
										int alignment = 0;
										if (!string.IsNullOrWhiteSpace(objtemplatedetail.textAlign) && Convert.ToInt16(objtemplatedetail.textAlign) != 3)
										{
											alignment = Convert.ToInt16(objtemplatedetail.textAlign);
										}
										pcb.ShowTextAligned(alignment, line, x + lineOffsetX, y - lineOffsetY, (objtemplatedetail.orientation != "") ? Convert.ToSingle(objtemplatedetail.orientation) : 0f);
									}
									lineOffsetX += 7f;
									lineOffsetY += 7f;
								}
							}
							else if (Convert.ToSingle(objtemplatedetail.orientation) == 360f || Convert.ToSingle(objtemplatedetail.orientation) == 0f)
							{
								// Horizontal lines stack downward from y, one fontsize apart.
								lineOffsetX = 0f;
								lineOffsetY = 0f;
								if (!string.IsNullOrWhiteSpace(objtemplatedetail.textAlign))
								{
									if (Convert.ToInt16(objtemplatedetail.textAlign) == 3)
									{
										foreach (string line in lines)
										{
											if (!string.IsNullOrWhiteSpace(line))
											{
												// textAlign 3 centres each line across the page
												// width and does not use x.
												pcb.ShowTextAligned(1, line, pageWidth / 2f, y - lineOffsetY, 0f);
											}
											lineOffsetY += Convert.ToInt32(objtemplatedetail.fontsize);
										}
									}
									else if (!string.IsNullOrWhiteSpace(objtemplatedetail.LabelAlign) && Convert.ToInt16(objtemplatedetail.LabelAlign) == 1)
									{
										Form form = new Form();
										System.Drawing.Graphics graphics = form.CreateGraphics();
										Font font = new Font("Arial", fontsize, FontStyle.Bold);
										System.Drawing.Size size = graphics.MeasureString(wrappedTestData.ToString(), font).ToSize();
										font.Dispose();
										graphics.Dispose();
										form.Dispose();
										// halfWidth uses integer division, so a measured width of
										// 75 gives 37, and the text starts 37 points left of the
										// page centre.
										int halfWidth = size.Width / 2;
										float startX = pageWidth / 2f - halfWidth;
										foreach (string line in lines)
										{
											if (!string.IsNullOrWhiteSpace(line))
											{
												pcb.ShowTextAligned(0, line, startX, y - lineOffsetY, 0f);
											}
											lineOffsetY += Convert.ToInt32(objtemplatedetail.fontsize);
										}
									}
								}
								if (!string.IsNullOrWhiteSpace(objtemplatedetail.textAlign) && !string.IsNullOrWhiteSpace(objtemplatedetail.LabelAlign) && Convert.ToInt16(objtemplatedetail.LabelAlign) == 0 && Convert.ToInt16(objtemplatedetail.textAlign) == 1)
								{
									Form form = new Form();
									System.Drawing.Graphics graphics = form.CreateGraphics();
									Font font = new Font("Arial", fontsize, FontStyle.Bold);
									System.Drawing.Size size = graphics.MeasureString(wrappedTestData.ToString(), font).ToSize();
									font.Dispose();
									graphics.Dispose();
									form.Dispose();
									float centerX = size.Width / 2;
									// The text is centred on x plus half the measured width, so
									// text of that width starts at x.
									centerX = x + centerX;
									foreach (string line in lines)
									{
										if (!string.IsNullOrWhiteSpace(line))
										{
											pcb.ShowTextAligned(1, line, centerX, y - lineOffsetY, 0f);
										}
										lineOffsetY += Convert.ToInt32(objtemplatedetail.fontsize);
									}
								}
								if (string.IsNullOrWhiteSpace(objtemplatedetail.textAlign) || (Convert.ToInt16(objtemplatedetail.textAlign) != 3 && (string.IsNullOrWhiteSpace(objtemplatedetail.LabelAlign) || Convert.ToInt16(objtemplatedetail.LabelAlign) != 1) && Convert.ToInt16(objtemplatedetail.textAlign) != 1))
								{
									foreach (string line in lines)
									{
										if (!string.IsNullOrWhiteSpace(line))
										{
											int alignment = 0;
											if (!string.IsNullOrWhiteSpace(objtemplatedetail.textAlign) && Convert.ToInt16(objtemplatedetail.textAlign) != 3)
											{
												alignment = Convert.ToInt16(objtemplatedetail.textAlign);
											}
											pcb.ShowTextAligned(alignment, line, x + lineOffsetX, y - lineOffsetY, (objtemplatedetail.orientation != "") ? Convert.ToSingle(objtemplatedetail.orientation) : 0f);
										}
										lineOffsetY += Convert.ToInt32(objtemplatedetail.fontsize);
									}
								}
							}
						}
						else if (layoutMode == 2)
						{
							// The split-at-character layout has its own orientation blocks, with
							// the same eight angles. For textAlign 3 it moves x or y by a part of
							// frmgetsize's valH instead of centring on the page.
							string[] lines = wrappedValue.Split(new string[1] { "\r\n" }, StringSplitOptions.None);
							if (Convert.ToSingle(objtemplatedetail.orientation) == 30f)
							{
								lineOffsetX = 0f;
								lineOffsetY = 0f;
								if (!string.IsNullOrWhiteSpace(objtemplatedetail.textAlign) && !string.IsNullOrWhiteSpace(objtemplatedetail.LabelAlign) && Convert.ToInt16(objtemplatedetail.LabelAlign) == 1 && Convert.ToInt16(objtemplatedetail.textAlign) == 3 && lines.Length != 0)
								{
									int longestLineIndex = lines.Select((lineText, li) => new { lineText.Length, Index = li }).OrderBy(entry => entry.Length).Last().Index;
									frmgetsize sizeForm = new frmgetsize(lines[longestLineIndex].ToString(), objtemplatedetail.fontsize);
									sizeForm.Show();
									sizeForm.Hide();
									x += Convert.ToInt16(sizeForm.valH) / 3.5f;
									sizeForm.Close();
								}
								foreach (string line in lines)
								{
									if (!string.IsNullOrWhiteSpace(line))
									{
										int alignment = 0;
										if (!string.IsNullOrWhiteSpace(objtemplatedetail.textAlign) && Convert.ToInt16(objtemplatedetail.textAlign) != 3)
										{
											alignment = Convert.ToInt16(objtemplatedetail.textAlign);
										}
										pcb.ShowTextAligned(alignment, line, x + lineOffsetX, y - lineOffsetY, (objtemplatedetail.orientation != "") ? Convert.ToSingle(objtemplatedetail.orientation) : 0f);
									}
									lineOffsetX += 5f;
									lineOffsetY += 8f;
								}
							}
							else if (Convert.ToSingle(objtemplatedetail.orientation) == 60f)
							{
								lineOffsetX = 0f;
								lineOffsetY = 0f;
								if (!string.IsNullOrWhiteSpace(objtemplatedetail.textAlign) && !string.IsNullOrWhiteSpace(objtemplatedetail.LabelAlign) && Convert.ToInt16(objtemplatedetail.LabelAlign) == 1 && Convert.ToInt16(objtemplatedetail.textAlign) == 3 && lines.Length != 0)
								{
									int longestLineIndex = lines.Select((lineText, li) => new { lineText.Length, Index = li }).OrderBy(entry => entry.Length).Last().Index;
									frmgetsize sizeForm = new frmgetsize(lines[longestLineIndex].ToString(), objtemplatedetail.fontsize);
									sizeForm.Show();
									sizeForm.Hide();
									x += Convert.ToInt16(sizeForm.valH) / 3.5f;
									sizeForm.Close();
								}
								foreach (string line in lines)
								{
									if (!string.IsNullOrWhiteSpace(line))
									{
										int alignment = 0;
										if (!string.IsNullOrWhiteSpace(objtemplatedetail.textAlign) && Convert.ToInt16(objtemplatedetail.textAlign) != 3)
										{
											alignment = Convert.ToInt16(objtemplatedetail.textAlign);
										}
										pcb.ShowTextAligned(alignment, line, x + lineOffsetX, y - lineOffsetY, (objtemplatedetail.orientation != "") ? Convert.ToSingle(objtemplatedetail.orientation) : 0f);
									}
									lineOffsetX += 8f;
									lineOffsetY += 6f;
								}
							}
							else if (Convert.ToSingle(objtemplatedetail.orientation) == 90f)
							{
								lineOffsetX = Convert.ToInt16(objtemplatedetail.fontsize);
								lineOffsetY = 0f;
								// With textAlign 3, y rises by a quarter of the valH measured on
								// the whole value. With LabelAlign 1 as well, y rises again by a
								// quarter of the longest line's valH, so both shifts apply.
								if (!string.IsNullOrWhiteSpace(objtemplatedetail.textAlign) && Convert.ToInt16(objtemplatedetail.textAlign) == 3)
								{
									frmgetsize sizeForm = new frmgetsize(wrappedValue, objtemplatedetail.fontsize);
									sizeForm.Show();
									sizeForm.Hide();
									string textHeight = sizeForm.valH;
									y += Convert.ToInt16(textHeight) / 4f;
									sizeForm.Close();
									lineOffsetY = 0f;
								}
								if (!string.IsNullOrWhiteSpace(objtemplatedetail.textAlign) && !string.IsNullOrWhiteSpace(objtemplatedetail.LabelAlign) && Convert.ToInt16(objtemplatedetail.LabelAlign) == 1 && Convert.ToInt16(objtemplatedetail.textAlign) == 3 && lines.Length != 0)
								{
									int longestLineIndex = lines.Select((lineText, li) => new { lineText.Length, Index = li }).OrderBy(entry => entry.Length).Last().Index;
									frmgetsize sizeForm = new frmgetsize(lines[longestLineIndex].ToString(), objtemplatedetail.fontsize);
									sizeForm.Show();
									sizeForm.Hide();
									string textHeight = sizeForm.valH;
									sizeForm.Close();
									y += Convert.ToInt16(textHeight) / 4f;
								}
								foreach (string line in lines)
								{
									if (!string.IsNullOrWhiteSpace(line))
									{
										int alignment = 0;
										if (!string.IsNullOrWhiteSpace(objtemplatedetail.textAlign) && Convert.ToInt16(objtemplatedetail.textAlign) != 3)
										{
											alignment = Convert.ToInt16(objtemplatedetail.textAlign);
										}
										// With textAlign 3 the alignment passed is 0. The lines
										// are left-aligned from the adjusted y and step right by
										// fontsize.
										pcb.ShowTextAligned(alignment, line, x + lineOffsetX, y - lineOffsetY, (objtemplatedetail.orientation != "") ? Convert.ToSingle(objtemplatedetail.orientation) : 0f);
									}
									lineOffsetX += Convert.ToInt32(objtemplatedetail.fontsize);
								}
							}
							else if (Convert.ToSingle(objtemplatedetail.orientation) == 180f)
							{
								lineOffsetX = -2f;
								lineOffsetY = 0f;
								if (!string.IsNullOrWhiteSpace(objtemplatedetail.textAlign) && Convert.ToInt16(objtemplatedetail.textAlign) == 3)
								{
									frmgetsize sizeForm = new frmgetsize(wrappedValue, objtemplatedetail.fontsize);
									sizeForm.Show();
									sizeForm.Hide();
									// At 180 degrees, x moves left by a quarter of valH, and again
									// for the longest line when LabelAlign is 1.
									x -= Convert.ToInt16(sizeForm.valH) / 4f;
									sizeForm.Close();
									lineOffsetY = 0f;
								}
								// After the reversal, the last split line is drawn at y and the
								// earlier lines below it.
								Array.Reverse(lines);
								if (!string.IsNullOrWhiteSpace(objtemplatedetail.textAlign) && !string.IsNullOrWhiteSpace(objtemplatedetail.LabelAlign) && Convert.ToInt16(objtemplatedetail.LabelAlign) == 1 && Convert.ToInt16(objtemplatedetail.textAlign) == 3 && lines.Length != 0)
								{
									int longestLineIndex = lines.Select((lineText, li) => new { lineText.Length, Index = li }).OrderBy(entry => entry.Length).Last().Index;
									frmgetsize sizeForm = new frmgetsize(lines[longestLineIndex].ToString(), objtemplatedetail.fontsize);
									sizeForm.Show();
									sizeForm.Hide();
									x -= Convert.ToInt16(sizeForm.valH) / 4f;
									sizeForm.Close();
								}
								foreach (string line in lines)
								{
									if (!string.IsNullOrWhiteSpace(line))
									{
										int alignment = 0;
										if (!string.IsNullOrWhiteSpace(objtemplatedetail.textAlign) && Convert.ToInt16(objtemplatedetail.textAlign) != 3)
										{
											alignment = Convert.ToInt16(objtemplatedetail.textAlign);
										}
										pcb.ShowTextAligned(alignment, line, x + lineOffsetX, y - lineOffsetY, (objtemplatedetail.orientation != "") ? Convert.ToSingle(objtemplatedetail.orientation) : 0f);
									}
									lineOffsetY += Convert.ToInt32(objtemplatedetail.fontsize);
								}
							}
							else if (Convert.ToSingle(objtemplatedetail.orientation) == 270f)
							{
								// At 270 degrees the lines step left by fontsize, starting 18
								// points left of x. With textAlign 3, y also drops by a quarter of
								// valH, and the lines start 5 points lower.
								lineOffsetX = 18f;
								lineOffsetY = 0f;
								if (!string.IsNullOrWhiteSpace(objtemplatedetail.textAlign) && Convert.ToInt16(objtemplatedetail.textAlign) == 3)
								{
									lineOffsetX = 18f;
									frmgetsize sizeForm = new frmgetsize(wrappedValue, objtemplatedetail.fontsize);
									sizeForm.Show();
									sizeForm.Hide();
									string textHeight = sizeForm.valH;
									y -= Convert.ToInt16(textHeight) / 4f;
									sizeForm.Close();
									lineOffsetY = 5f;
								}
								if (!string.IsNullOrWhiteSpace(objtemplatedetail.textAlign) && !string.IsNullOrWhiteSpace(objtemplatedetail.LabelAlign) && Convert.ToInt16(objtemplatedetail.LabelAlign) == 1 && Convert.ToInt16(objtemplatedetail.textAlign) == 3 && lines.Length != 0)
								{
									int longestLineIndex = lines.Select((lineText, li) => new { lineText.Length, Index = li }).OrderBy(entry => entry.Length).Last().Index;
									frmgetsize sizeForm = new frmgetsize(lines[longestLineIndex].ToString(), objtemplatedetail.fontsize);
									sizeForm.Show();
									sizeForm.Hide();
									string textHeight = sizeForm.valH;
									sizeForm.Close();
									y -= Convert.ToInt16(textHeight) / 4f;
								}
								foreach (string line in lines)
								{
									if (!string.IsNullOrWhiteSpace(line))
									{
										int alignment = 0;
										if (!string.IsNullOrWhiteSpace(objtemplatedetail.textAlign) && Convert.ToInt16(objtemplatedetail.textAlign) != 3)
										{
											alignment = Convert.ToInt16(objtemplatedetail.textAlign);
										}
										pcb.ShowTextAligned(alignment, line, x - lineOffsetX, y - lineOffsetY, (objtemplatedetail.orientation != "") ? Convert.ToSingle(objtemplatedetail.orientation) : 0f);
									}
									lineOffsetX += Convert.ToInt32(objtemplatedetail.fontsize);
								}
							}
							else if (Convert.ToSingle(objtemplatedetail.orientation) == 45f)
							{
								lineOffsetX = 0f;
								lineOffsetY = 0f;
								if (!string.IsNullOrWhiteSpace(objtemplatedetail.textAlign) && !string.IsNullOrWhiteSpace(objtemplatedetail.LabelAlign) && Convert.ToInt16(objtemplatedetail.LabelAlign) == 1 && Convert.ToInt16(objtemplatedetail.textAlign) == 3 && lines.Length != 0)
								{
									int longestLineIndex = lines.Select((lineText, li) => new { lineText.Length, Index = li }).OrderBy(entry => entry.Length).Last().Index;
									frmgetsize sizeForm = new frmgetsize(lines[longestLineIndex].ToString(), objtemplatedetail.fontsize);
									sizeForm.Show();
									sizeForm.Hide();
									x += Convert.ToInt16(sizeForm.valH) / 3.5f;
									sizeForm.Close();
								}
								foreach (string line in lines)
								{
									if (!string.IsNullOrWhiteSpace(line))
									{
										int alignment = 0;
										if (!string.IsNullOrWhiteSpace(objtemplatedetail.textAlign) && Convert.ToInt16(objtemplatedetail.textAlign) != 3)
										{
											alignment = Convert.ToInt16(objtemplatedetail.textAlign);
										}
										pcb.ShowTextAligned(alignment, line, x + lineOffsetX, y - lineOffsetY, (objtemplatedetail.orientation != "") ? Convert.ToSingle(objtemplatedetail.orientation) : 0f);
									}
									lineOffsetX += 7f;
									lineOffsetY += 7f;
								}
							}
							else if (Convert.ToSingle(objtemplatedetail.orientation) == 360f || Convert.ToSingle(objtemplatedetail.orientation) == 0f)
							{
								lineOffsetX = 0f;
								lineOffsetY = 0f;
								if (!string.IsNullOrWhiteSpace(objtemplatedetail.textAlign) && Convert.ToInt16(objtemplatedetail.textAlign) == 3)
								{
									frmgetsize sizeForm = new frmgetsize(wrappedValue, objtemplatedetail.fontsize);
									sizeForm.Show();
									sizeForm.Hide();
									x += Convert.ToInt16(sizeForm.valH) / 3.5f;
									sizeForm.Close();
									lineOffsetY = -3f;
								}
								if (!string.IsNullOrWhiteSpace(objtemplatedetail.textAlign) && !string.IsNullOrWhiteSpace(objtemplatedetail.LabelAlign) && Convert.ToInt16(objtemplatedetail.LabelAlign) == 1 && Convert.ToInt16(objtemplatedetail.textAlign) == 3 && lines.Length != 0)
								{
									int longestLineIndex = lines.Select((lineText, li) => new { lineText.Length, Index = li }).OrderBy(entry => entry.Length).Last().Index;
									frmgetsize sizeForm = new frmgetsize(lines[longestLineIndex].ToString(), objtemplatedetail.fontsize);
									sizeForm.Show();
									sizeForm.Hide();
									x += Convert.ToInt16(sizeForm.valH) / 3.5f;
									sizeForm.Close();
								}
								foreach (string line in lines)
								{
									if (!string.IsNullOrWhiteSpace(line))
									{
										int alignment = 0;
										if (!string.IsNullOrWhiteSpace(objtemplatedetail.textAlign) && Convert.ToInt16(objtemplatedetail.textAlign) != 3)
										{
											alignment = Convert.ToInt16(objtemplatedetail.textAlign);
										}
										pcb.ShowTextAligned(alignment, line, x + lineOffsetX, y - lineOffsetY, (objtemplatedetail.orientation != "") ? Convert.ToSingle(objtemplatedetail.orientation) : 0f);
									}
									lineOffsetY += Convert.ToInt32(objtemplatedetail.fontsize);
								}
							}
						}
						else
						{
							// A single line is drawn in one of four ways. textAlign 3 centres the
							// value across the page, and LabelAlign 1 centres it using the
							// measured testdata. LabelAlign 0 with textAlign 1 centres it in a box
							// starting at x, and the last block covers every other case.
							if (!string.IsNullOrWhiteSpace(objtemplatedetail.textAlign))
							{
								if (Convert.ToInt16(objtemplatedetail.textAlign) == 3)
								{
									// The page-centred form always draws at 0 degrees, whatever
									// the orientation.
									pcb.ShowTextAligned(1, objValue.ToString(), pageWidth / 2f, y, 0f);
								}
								else if (!string.IsNullOrWhiteSpace(objtemplatedetail.LabelAlign) && Convert.ToInt16(objtemplatedetail.LabelAlign) == 1)
								{
									Form form = new Form();
									System.Drawing.Graphics graphics = form.CreateGraphics();
									Font font = new Font("Arial", fontsize, FontStyle.Bold);
									// The testdata, not the item value, is measured here, so the
									// start point depends on the length of testdata.
									System.Drawing.Size size = graphics.MeasureString(objtemplatedetail.testdata.ToString(), font).ToSize();
									font.Dispose();
									graphics.Dispose();
									form.Dispose();
									float halfWidth = size.Width / 2;
									float startX = pageWidth / 2f - halfWidth;
									pcb.ShowTextAligned(0, objValue.ToString(), startX, y, 0f);
								}
							}
							// A blank textAlign skips the centred form and draws the value
							// left-aligned in the last block.
							if (!string.IsNullOrWhiteSpace(objtemplatedetail.textAlign) && !string.IsNullOrWhiteSpace(objtemplatedetail.LabelAlign) && Convert.ToInt16(objtemplatedetail.LabelAlign) == 0 && Convert.ToInt16(objtemplatedetail.textAlign) == 1)
							{
								Form form = new Form();
								System.Drawing.Graphics graphics = form.CreateGraphics();
								Font font = new Font("Arial", fontsize, FontStyle.Bold);
								System.Drawing.Size size = graphics.MeasureString(objtemplatedetail.testdata.ToString(), font).ToSize();
								font.Dispose();
								graphics.Dispose();
								form.Dispose();
								float centerX = size.Width / 2;
								centerX = x + centerX;
								pcb.ShowTextAligned(1, objValue.ToString(), centerX, y, 0f);
							}
							if (string.IsNullOrWhiteSpace(objtemplatedetail.textAlign) || (Convert.ToInt16(objtemplatedetail.textAlign) != 3 && (string.IsNullOrWhiteSpace(objtemplatedetail.LabelAlign) || Convert.ToInt16(objtemplatedetail.LabelAlign) != 1) && Convert.ToInt16(objtemplatedetail.textAlign) != 1))
							{
								int alignment = 0;
								if (!string.IsNullOrWhiteSpace(objtemplatedetail.textAlign) && Convert.ToInt16(objtemplatedetail.textAlign) != 3)
								{
									alignment = Convert.ToInt16(objtemplatedetail.textAlign);
								}
								// Only this fallback passes the template orientation. An empty
								// orientation draws at 0 degrees.
								pcb.ShowTextAligned(alignment, objValue.ToString(), x, y, (objtemplatedetail.orientation != "") ? Convert.ToSingle(objtemplatedetail.orientation) : 0f);
							}
						}
						// The next item's value is drawn from the same starting position, inside
						// the same text block.
						itemIndex++;
					}
					// EndText closes the text block opened before the item loop, even when no item
					// drew anything.
					pcb.EndText();
				}
			}
		}
		// Closing the document finishes the PDF at pstrData. The writer is closed after it.
		document.Close();
		pdfWriter.Close();
		if (objtemplatedetailslist.Count > 0)
		{
			// The image size is computed again from the same template header values, so it matches
			// the PDF page size in points.
			float imageWidth = Convert.ToSingle(templateheaderwidth) * pointmultiplier;
			float imageHeight = Convert.ToSingle(templateheaderheight) * pointmultiplier;
			// The last argument is passed as an empty string.
			ConvertPdfToPrintImage(Templatename, imageWidth, imageHeight, PrinterName, "");
		}
		// This is always string.Empty; the output is the PDF at pdfPath and whatever
		// ConvertPdfToPrintImage makes from it.
		return pstrPrintfun;
	}
}
