namespace Mivolix.Imaging.IO {
	/// <summary>
	/// 出力画像ファイルの形式です
	/// </summary>
	public enum FileType {
		BMP,
		JPEG,
		MTIFF,
		TIFF,
		PDF
	}
}
