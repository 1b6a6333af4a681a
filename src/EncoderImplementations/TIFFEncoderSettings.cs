/*
 * Holds the TIFF encoder options as typed properties and as the string-keyed IFileEncoderSettings
 * store. GetKey exposes the five keys at indices 0 to 4 and Count returns 5, in the same order
 * that SetValue and GetValue test them. Both TiffEncoderUI and MulltiTIFFEncoderUI create this
 * type for their settings.
 */
using Mivolix.Imaging.IO;

using System.Runtime.InteropServices;

namespace EncoderImplementations {
	class TIFFEncoderSettings : IFileEncoderSettings {
		public const string HasEmbedICCProfileKey = "HasEmbedICCProfile";
		public const string BWCompressionKey = "BWCompression";
		public const string ColorCompressionKey = "ColorCompression";
		public const string QualityKey = "Quality";
		public const string ByteOrderKey = "ByteOrder";
		
		/// <summary>
		/// Defaults are quality 84, both compression codes 1 and byte order 0x4949.
		/// HasEmbedICCProfile stays false. None of these values is checked when set.
		/// </summary>
		public TIFFEncoderSettings() {
			m_Quality = 84;

			m_BWCompression = 1;
			m_ColorCompression = 1;
			m_ByteOrder = 0x4949;
		}

		public bool HasEmbedICCProfile {
			[return: MarshalAs( UnmanagedType.U1 )]
			get {
				return m_HasEmbedICCProfile;
			}
			[param: MarshalAs( UnmanagedType.U1 )]
			set {
				m_HasEmbedICCProfile = value;
			}
		}
		private bool m_HasEmbedICCProfile;

		public int BWCompression {
			get {
				return m_BWCompression;
			}
			set {
				m_BWCompression = value;
			}
		}
		/// <summary>
		/// BWCompression and ColorCompression are independent fields, so setting one never changes
		/// the other.
		/// </summary>
		private int m_BWCompression;

		public int ColorCompression {
			get {
				return m_ColorCompression;
			}
			set {
				m_ColorCompression = value;
			}
		}
		private int m_ColorCompression;

		public int ByteOrder {
			get {
				return m_ByteOrder;
			}
			set {
				m_ByteOrder = value;
			}
		}
		private int m_ByteOrder;

		public int Quality {
			get {
				return m_Quality;
			}
			set {
				m_Quality = value;
			}
		}
		private int m_Quality;

		/// <summary>
		/// 指定されたキーのデータを指定されたObjectで設定します。
		/// </summary>
		/// <param name="key">プロパティキー名</param>
		/// <param name="value">プロパティ値</param>
		public virtual void SetValue( string key, object value ) {
			// Unknown keys are ignored. Every field here is a value type, so a null or wrongly
			// typed value throws on the unboxing cast.
			if( HasEmbedICCProfileKey == key ) {
				m_HasEmbedICCProfile = (bool)value;
			}
			if( BWCompressionKey == key ) {
				m_BWCompression = (int)value;
			}
			if( ColorCompressionKey == key ) {
				m_ColorCompression = (int)value;
			}
			if( ByteOrderKey == key ) {
				m_ByteOrder = (int)value;
			}
			if( QualityKey == key ) {
				m_Quality = (int)value;
			}
		}

		/// <summary>
		/// Getターゲットのプロパティの現在の値を返します。
		/// </summary>
		/// <param name="key">プロパティキー名</param>
		/// <returns></returns>
		public virtual object GetValue( string key ) {
			// Known keys always return a boxed bool or int, never null, so a null result means the
			// key was not recognized.
			if( HasEmbedICCProfileKey == key ) {
				return m_HasEmbedICCProfile;
			}
			if( BWCompressionKey == key ) {
				return m_BWCompression;
			}
			if( ColorCompressionKey == key ) {
				return m_ColorCompression;
			}
			if( ByteOrderKey == key ) {
				return m_ByteOrder;
			}
			if( QualityKey == key ) {
				return m_Quality;
			}

			return null;
		}

		/// <summary>
		/// 指定されたインデックスに固有のキー値を返します。
		/// </summary>
		/// <param name="index">要素インデックス</param>
		/// <returns></returns>
		public virtual string GetKey( int index ) {
			// Index order matches the order of the checks in SetValue and GetValue. Anything
			// outside 0 to 4 returns null.
			switch( index ) {
				case 0:
					return HasEmbedICCProfileKey;
				case 1:
					return BWCompressionKey;
				case 2:
					return ColorCompressionKey;
				case 3:
					return ByteOrderKey;
				case 4:
					return QualityKey;
				default:
					return null;
			}
		}

		/// <summary>
		/// プロパティ数を返します。
		/// </summary>
		public virtual int Count {
			get {
				return 5;
			}
		}
	}
}
