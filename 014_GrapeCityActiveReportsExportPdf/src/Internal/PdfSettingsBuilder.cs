/*
 * Builds a PdfSettings object from the page-level export Settings in two passes. A reflection pass
 * reads the settings as name/value text and assigns the result's public instance properties and
 * fields from the entries with the same names, converted to each member's type. It also descends
 * one level into class-typed member values. Typed helpers then copy the watermark, signing,
 * signature stamp, metadata, attachment and rendering options from the Settings properties. All
 * members are static and keep no state between calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using GrapeCity.ActiveReports.Drawing;
using GrapeCity.ActiveReports.Export.Pdf.Page;
using GrapeCity.ActiveReports.Export.Pdf.Settings;
using GrapeCity.ActiveReports.ImageRenderers.PageControl;
using GrapeCity.ActiveReports.Rendering.Image;
using GrapeCity.ActiveReports.Rendering.Tools;
using GrapeCity.Documents.Pdf;
using GrapeCity.Documents.Pdf.Security;

using AttachmentInfo = GrapeCity.ActiveReports.Core.Export.Pdf.Settings.AttachmentInfo;
using RenderingInfo = GrapeCity.ActiveReports.Export.Pdf.Settings.RenderingInfo;
using SignatureStamp = GrapeCity.ActiveReports.Export.Pdf.Settings.SignatureStamp;
using SigningInfo = GrapeCity.ActiveReports.Export.Pdf.Settings.SigningInfo;
using TimeStamp = GrapeCity.Documents.Pdf.TimeStamp;
using DigestAlgorithm = GrapeCity.ActiveReports.Export.Pdf.Section.Signing.SignatureDigestAlgorithm;
using AdditionalMetadataInfo = GrapeCity.ActiveReports.Core.Export.Pdf.Settings.AdditionalMetadataInfo;
using System.Linq;
using ImageRendererService = GrapeCity.ActiveReports.ReportsCore.Tools.ImageConverterService;

namespace GrapeCity.ActiveReports.Export.Pdf.Internal
{
	using Settings = GrapeCity.ActiveReports.Export.Pdf.Page.Settings;

	/// <summary>
	///     PdfExportSettingsConverter.
	/// </summary>
	internal class PdfSettingsBuilder
	{
		/// <summary>
		///     Конвертация настроек.
		/// </summary>
		/// <param name="settings"></param>
		public static PdfSettings ApplySettings(Settings settings)
		{
			// These four keys are removed from the name/value view before the reflection pass, so
			// it cannot pick them up by name. The typed helpers below copy Compression,
			// AdditionalMetadata, Attachments and SignatureFormat instead.
			var result = new PdfSettings();
			((NameValueCollection)settings).Remove(nameof(settings.Compression));
			((NameValueCollection)settings).Remove(nameof(settings.AdditionalMetadata));
			((NameValueCollection)settings).Remove(nameof(settings.Attachments));
			((NameValueCollection)settings).Remove(nameof(settings.SignatureFormat));

			// Inner settings are on, so nested class-typed members of the result are also filled
			// from the same flat collection. Conversion errors are suppressed.
			ApplyTo((NameValueCollection)settings, result, true, true);
			// The helpers run after the reflection pass, so they overwrite anything it set on the
			// same nested objects.
			SetWatermarkSettings(settings, result.Watermark);
			SetSigningInfoSettings(settings, result.SigningInfo);
			SetSigningInfoStampSettings(settings, result.SigningInfo.Stamp);
			SetAdditionalMetadataSettings(settings, result.AdditionalMetadata);
			SetAttachmentsSettings(settings, result.Attachments);
			SetRenderingSettings(settings, result.RenderingInfo, result.PageSettings);
			return result;
		}

		private static void ApplyTo<T>(NameValueCollection settings, T target, bool setInnerSetting = false,
			bool suppressExceptions = true)
		{
			// Uses the runtime type of target rather than T, so a target passed as object is still
			// reflected over fully.
			SetProperties(target.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public), settings, target, setInnerSetting, suppressExceptions);
			SetFields(target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public), settings, target, setInnerSetting, suppressExceptions);
		}

		private static void SetProperties<T>(PropertyInfo[] properties, NameValueCollection settings,
			T target, bool setInnerSetting, bool suppressExceptions)
		{
			foreach(var property in properties)
			{
				// Skips indexers, whose getters take parameters and cannot be read without an
				// index.
				if(property.GetMethod.GetParameters().Length > 0)
					continue;
				try
				{
					// If there is no text and no usable default, ConvertValue returns the member's
					// current value, so SetValue below writes back what is already there.
					var value = ConvertValue(settings, property, property.PropertyType, () => property.GetValue(target, null));
					// The recursion passes setInnerSetting false, so only one level of nested
					// objects is filled. A read-only property still gets its nested object
					// populated this way.
					if(setInnerSetting && value != null && value.GetType().IsClass && !(value is string))
						ApplyTo(settings, value, false, suppressExceptions);
					if(property.GetSetMethod() != null)
						property.SetValue(target, value, null);
				}
				catch(TargetInvocationException e)
				{
					// An exception thrown inside an invoked getter or setter is rethrown
					// unwrapped, whatever suppressExceptions says. A TargetInvocationException
					// without an inner exception is dropped.
					if(e.InnerException != null)
						throw e.InnerException;
				}
				catch(Exception)
				{
					// Any other failure, such as text that does not parse for the member's type,
					// leaves that member unchanged when suppressExceptions is true.
					if(!suppressExceptions)
						throw;
				}
			}
		}

		private static void SetFields<T>(FieldInfo[] fields, NameValueCollection settings,
			T target, bool setInnerSetting, bool suppressExceptions)
		{
			foreach(var field in fields)
			{
				try
				{
					var value = ConvertValue(settings, field, field.FieldType, () => field.GetValue(target));
					if(setInnerSetting && value != null && value.GetType().IsClass)
						ApplyTo(settings, value, false, true);
					field.SetValue(target, value);
				}
				catch(TargetInvocationException e)
				{
					if(e.InnerException != null)
						throw e.InnerException;
				}
				catch(Exception)
				{
					if(!suppressExceptions)
						throw;
				}
			}
		}

		/// <summary>
		///     ConvertValue.
		/// </summary>
		/// <param name="settings"></param>
		/// <param name="member"></param>
		/// <param name="type"></param>
		/// <param name="getCurrentValue"></param>
		private static object ConvertValue(NameValueCollection settings, MemberInfo member, Type type,
			Func<object> getCurrentValue)
		{
			var value = settings.Get(member.Name);
			if(string.IsNullOrEmpty(value))
			{
				// With no text, a DefaultValueAttribute supplies the value. The one-argument form
				// gives its value directly. The (Type, string) form is honoured only for Color,
				// whose string ToColor turns into a color.
				var attr = member.CustomAttributes.FirstOrDefault(ca =>
					ca.AttributeType == typeof(System.ComponentModel.DefaultValueAttribute));
				object defaultValue;
				if(attr != null && attr.ConstructorArguments.Count == 1)
					defaultValue = attr.ConstructorArguments[0].Value;
				else if(attr != null && attr.ConstructorArguments.Count == 2)
				{
					var constructorArgumentType = attr.ConstructorArguments[0].Value as Type;
					var kownStandartColor = attr.ConstructorArguments[1].Value as string;
					defaultValue = constructorArgumentType == typeof(Color)
						? (object)kownStandartColor.ToColor()
						: null;
				}
				else
					defaultValue = null;
				// A default of the member's exact type is returned as is. Otherwise it is rendered
				// as invariant text and parsed below: DefaultValue(10) on a float member becomes
				// "10", then 10f.
				if(defaultValue != null)
				{
					if(type == defaultValue.GetType())
						return defaultValue;
					value = Convert.ToString(defaultValue, CultureInfo.InvariantCulture);
				}
				else
					return getCurrentValue();
			}
			if(!string.IsNullOrEmpty(value))
			{
				// Dispatches on the full type name, so only the listed types and enums are
				// converted. Any other type, including nullable types named
				// System.Nullable`1[...], yields null.
				switch(type.ToString())
				{
					case "System.String":
						return value;
					case "System.Boolean":
						// Parsing uses the invariant culture, so "1.5" always reads the dot as the
						// decimal separator. Malformed or out-of-range text throws, and the
						// callers then suppress or rethrow the exception.
						return Convert.ToBoolean(value, CultureInfo.InvariantCulture);
					case "System.Int32":
						return Convert.ToInt32(value, CultureInfo.InvariantCulture);
					case "System.Int16":
						return Convert.ToInt16(value, CultureInfo.InvariantCulture);
					case "System.Char":
						return Convert.ToChar(value, CultureInfo.InvariantCulture);
					case "System.Single":
						return Convert.ToSingle(value, CultureInfo.InvariantCulture);
					case "System.Double":
						return Convert.ToDouble(value, CultureInfo.InvariantCulture);
					case "System.Text.Encoding":
						// Numeric text is taken as a code page, so "1252" calls GetEncoding(1252).
						// Anything else is treated as an encoding name such as "utf-8".
						return int.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out int codePage) ? Encoding.GetEncoding(codePage) : Encoding.GetEncoding(value);
					case "System.Drawing.Color":
						return value.ToColor();
					default:
						if(type.IsEnum)
							return Enum.Parse(type, value, true);
						return null;
				}
			}
			// Reached only when a default converts to empty text; that empty string is returned.
			return value;
		}

		private static OID GetHashAlgorithm(DigestAlgorithm algorithm)
		{
			// Unlisted algorithms, SHA1 included, fall to the default and map to SHA-1.
			switch(algorithm)
			{
				case DigestAlgorithm.SHA256:
					return OID.HashAlgorithms.SHA256;
				case DigestAlgorithm.SHA384:
					return OID.HashAlgorithms.SHA384;
				case DigestAlgorithm.SHA512:
					return OID.HashAlgorithms.SHA512;
				default:
					return OID.HashAlgorithms.SHA1;
			}
		}

		private static TimeStamp GetTimeStampSettings(Settings settings)
		{
			// ServerUrl must be set whenever SignatureTimeStamp is, because its OriginalString is
			// read unconditionally.
			if(settings.SignatureTimeStamp != null)
				return new TimeStamp(settings.SignatureTimeStamp.ServerUrl.OriginalString, settings.SignatureTimeStamp.UserName, settings.SignatureTimeStamp.Password, null);
			return null;
		}

		private static System.Security.Cryptography.X509Certificates.X509Certificate2
			GetCertificate(Settings settings)
		{
			var sertificateFile = settings.SignatureCertificateFileName;
			// An empty or nonexistent file name yields null rather than an error, which leaves
			// SigningInfo without a certificate.
			if(!string.IsNullOrEmpty(sertificateFile) && File.Exists(sertificateFile))
			{
				var certificateData = File.ReadAllBytes(sertificateFile);
				try
				{
					// The first attempt loads the key into the machine key store. If that raises
					// CryptographicException, the same bytes and password are retried without
					// MachineKeySet, and a second failure propagates.
					return new X509Certificate2(certificateData, settings.SignatureCertificatePassword,
						X509KeyStorageFlags.MachineKeySet | X509KeyStorageFlags.Exportable |
						X509KeyStorageFlags.PersistKeySet);
				}
				catch(System.Security.Cryptography.CryptographicException)
				{
					return new X509Certificate2(certificateData, settings.SignatureCertificatePassword,
						X509KeyStorageFlags.Exportable | X509KeyStorageFlags.PersistKeySet);
				}
			}
			return null;
		}

		private static void SetAttachmentsSettings(Settings settings, ICollection<AttachmentInfo> collection)
		{
			// Each entry is appended as a new AttachmentInfo; entries already in the target
			// collection are kept.
			foreach(var att in settings.Attachments)
			{
				collection.Add(new AttachmentInfo
				{
					Name = att.Name,
					MIMEType = att.MIMEType,
					CreationDate = att.CreationDate,
					ModificationDate = att.ModificationDate,
					Relationship = att.Relationship,
					Content = att.Content,
					Description = att.Description
				});
			}
		}

		private static void SetAdditionalMetadataSettings(Settings settings, ICollection<AdditionalMetadataInfo> collection)
		{
			foreach (var metadata in settings.AdditionalMetadata)
			{
				collection.Add(new AdditionalMetadataInfo
				{
					Namespace = metadata.Namespace,
					Key = metadata.Key,
					Value = metadata.Value
				});
			}
		}

		private static void SetWatermarkSettings(Settings settings, WatermarkSettings data)
		{
			data.Title = settings.WatermarkTitle;
			data.Angle = settings.WatermarkAngle;
			// A missing font name falls back to PdfSettingKeys.DefaultFontName. Weight and
			// decoration are fixed at Normal and None.
			data.Font = new FontInfo(settings.WatermarkFontName ?? PdfSettingKeys.DefaultFontName,
				settings.WatermarkFontSize, settings.WatermarkFontStyle, FontWeight.Normal, FontDecoration.None);
			data.Color = settings.WatermarkColor;
			data.PrintOnly = settings.WatermarkPrintOnly;
		}

		private static void SetSigningInfoSettings(Settings settings, SigningInfo data)
		{
			data.Pkcs7SignatureFormat = settings.SignatureFormat;
			data.HashAlgorithms = GetHashAlgorithm(settings.SignatureDigestAlgorithm).ToString();
			data.ContactInfo = settings.SignatureContact?.Value;
			data.TimeStamp = GetTimeStampSettings(settings);
			data.Certificate = GetCertificate(settings);
			data.Reason = settings.SignatureReason;
			data.Location = settings.SignatureLocation;
			data.SigningDateTime = settings.SignatureSignDate;
			// The certification level is overwritten only when it is given, so otherwise the
			// SigningInfo default survives.
			if(settings.SignatureCertificationLevel != null)
				data.SignatureCertificationLevel = settings.SignatureCertificationLevel.Value;
		}

		private static void SetSigningInfoStampSettings(Settings settings, SignatureStamp data)
		{
			data.Font = new FontInfo(settings.SignatureStampFontName ?? PdfSettingKeys.DefaultFontName, settings.SignatureStampFontSize,
				settings.SignatureStampFontStyle, FontWeight.Normal, FontDecoration.None);
			data.Text = settings.SignatureStampCustomText;
			// Each nullable stamp option falls back through ?? to the value already on data, so an
			// unset option keeps its default.
			data.PageIndex = settings.SignatureStampPageIndex ?? data.PageIndex;
			data.TextColor = settings.SignatureStampTextColor ?? data.TextColor;
			if(settings.SignatureStampImageAlignment != null)
				data.ImageAlignment = settings.SignatureStampImageAlignment.Value;
			if(settings.SignatureStampTextAlignment != null)
				data.TextAlignment = settings.SignatureStampTextAlignment.Value;
			data.ImageRectangle = settings.SignatureStampImageRectangle ?? data.ImageRectangle;
			data.TextRectangle = settings.SignatureStampTextRectangle ?? data.TextRectangle;
			var image = settings.SignatureStampImageFileName;
			if(!string.IsNullOrEmpty(image))
			{
				// The image is loaded only if the file exists; otherwise Image keeps its prior
				// value. The bytes are sniffed for a MIME type and passed through the export image
				// converter before being loaded.
				if(File.Exists(image))
				{
					byte[] bytes = File.ReadAllBytes(image);
					string mimeType = ImageHelper.GetMimeType(bytes);
					var imageInfo = ImageRendererService.InstanceExport.Convert(new GrapeCity.ActiveReports.Extensibility.Rendering.ImageInfo(new MemoryStream(bytes), mimeType));
					data.Image = GrapeCity.Documents.Drawing.Image.FromStream(imageInfo.Stream, false, 0);
				}
			}
			data.Bounds = settings.SignatureStampBounds ?? data.Bounds;
			data.VisibilityType = settings.SignatureVisibilityType;
		}

		private static void SetRenderingSettings(Settings settings, RenderingInfo renderingInfo, PageControllerSettings pageInfo)
		{
			// Compression is an on/off switch: true selects Optimal and false selects
			// NoCompression.
			renderingInfo.Compression = settings.Compression
				? System.IO.Compression.CompressionLevel.Optimal
				: System.IO.Compression.CompressionLevel.NoCompression;
			pageInfo.IsPaginated = settings.Pagination;
		}
	}
}
