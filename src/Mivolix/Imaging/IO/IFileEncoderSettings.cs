namespace Mivolix.Imaging.IO {
	/// <summary>
	/// ファイルエンコードのオプションをキーで読み書きするインタフェースです
	/// </summary>
	public interface IFileEncoderSettings {
		/// <summary>
		/// Getターゲットのプロパティの現在の値を返します。
		/// </summary>
		/// <param name="key">プロパティキー名</param>
		object GetValue( string key );

		/// <summary>
		/// 指定されたキーのデータを指定されたObjectで設定します。
		/// </summary>
		/// <param name="key">プロパティキー名</param>
		/// <param name="value">プロパティ値</param>
		void SetValue( string key, object value );

		/// <summary>
		/// 指定されたインデックスに固有のキー値を返します。
		/// </summary>
		/// <param name="index">要素インデックス</param>
		string GetKey( int index );

		/// <summary>
		/// プロパティ数を返します。
		/// </summary>
		int Count { get; }
	}
}
