/*
 * Holds the JPEG encoder options and exposes them two ways: as typed properties and as the
 * string-keyed IFileEncoderSettings store. GetKey maps indices 0 to 2 onto the three key constants
 * and Count returns 3, so a caller can enumerate the keys with GetKey(0..Count-1). Each key can
 * then be read or written through GetValue and SetValue, which use the same backing fields as the
 * properties.
 */
using Mivolix.Imaging.IO;

using System.Runtime.InteropServices;

namespace EncoderImplementations {
	class JpegEncoderSettings : IFileEncoderSettings {
		public const string HasEmbedICCProfileKey = "HasEmbedICCProfile";
		public const string IsProgressiveKey = "IsProgressive";
		public const string QualityKey = "Quality";
		
		/// <summary>
		/// コンストラクタ。
		/// </summary>
		public JpegEncoderSettings() {
			// Quality starts at 84, and the two flags keep the bool default of false.
			m_Quality = 84;
		}

		public bool HasEmbedICCProfile {
			// U1 marshals the bool as a single byte instead of a four-byte Win32 BOOL when this
			// accessor is called through interop.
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

		public bool IsProgressive {
			[return: MarshalAs( UnmanagedType.U1 )]
			get {
				return m_IsProgressive;
			}
			[param: MarshalAs( UnmanagedType.U1 )]
			set {
				m_IsProgressive = value;
			}
		}
		private bool m_IsProgressive;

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
		/// Getターゲットのプロパティの現在の値を返します。
		/// </summary>
		/// <param name="key">プロパティキー名</param>
		/// <returns></returns>
		public virtual object GetValue( string key ) {
			if( HasEmbedICCProfileKey == key ) {
				return m_HasEmbedICCProfile;
			}
			if( IsProgressiveKey == key ) {
				return m_IsProgressive;
			}
			if( QualityKey == key ) {
				return m_Quality;
			}

			// Keys are matched by exact, case-sensitive string equality, and any other key,
			// including null, yields null.
			return null;
		}

		/// <summary>
		/// 指定されたキーのデータを指定されたObjectで設定します。
		/// </summary>
		/// <param name="key">プロパティキー名</param>
		/// <param name="value">プロパティ値</param>
		public virtual void SetValue( string key, object value ) {
			// An unknown key is ignored. A null or wrongly typed value throws on the unboxing
			// cast.
			if( HasEmbedICCProfileKey == key ) {
				m_HasEmbedICCProfile = (bool)value;
			}
			if( IsProgressiveKey == key ) {
				m_IsProgressive = (bool)value;
			}
			if( QualityKey == key ) {
				m_Quality = (int)value;
			}
		}

		/// <summary>
		/// 指定されたインデックスに固有のキー値を返します。
		/// </summary>
		/// <param name="index">要素インデックス</param>
		/// <returns></returns>
		public virtual string GetKey( int index ) {
			switch( index ) {
				case 0:
					return HasEmbedICCProfileKey;
				case 1:
					return IsProgressiveKey;
				case 2:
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
				return 3;
			}
		}
	}
}
