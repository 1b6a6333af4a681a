namespace Mivolix.Imaging.IO {
	/// <summary>
	/// ファイル形式ごとの詳細設定UIのインタフェースです
	/// </summary>
	public interface IFileEncoderUI {
		/// <summary>
		/// ファイルエンコードのオプションを取得/設定します。
		/// </summary>
		IFileEncoderSettings Settings { get; set; }
	}
}
