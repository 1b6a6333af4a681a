/*
 * Checks FileEncoderFactory2 through its interfaces. It covers which encoder and UI class each
 * FileType yields, how a settings object lists, reads and writes its keys, and which settings
 * objects a UI and an encoder accept.
 */
using System;
using Mivolix.Imaging.IO;
using Xunit;

public class EncoderTests
{
    private class ImageReader : IImageReader
    {
    }

    private readonly FileEncoderFactory2 factory = new FileEncoderFactory2();

    [Theory]
    [InlineData(FileType.BMP, "BMPEncoder", null)]
    [InlineData(FileType.JPEG, "JpegEncoder", "JpegEncoderUI")]
    [InlineData(FileType.MTIFF, "MulltiTIFFEncoder", "MulltiTIFFEncoderUI")]
    [InlineData(FileType.TIFF, "TiffEncoder", "TiffEncoderUI")]
    [InlineData(FileType.PDF, "PDFEncoder", "PDFEncoderUI")]
    [InlineData((FileType)99, null, null)]
    public void FactoryCreatesTheEncoderAndUIOfEachType(FileType type, string encoder, string ui)
    {
        // An out-of-range type such as (FileType)99 gets null from both factory methods, and BMP
        // gets no UI. The null-conditional turns these into a null name.
        Assert.Equal(encoder, factory.CreateEncoder(type)?.GetType().Name);
        Assert.Equal(ui, factory.CreateEncoderUI(type)?.GetType().Name);
    }

    [Theory]
    [InlineData(FileType.JPEG, 3, "Quality", 84, 50)]
    [InlineData(FileType.TIFF, 5, "ByteOrder", 0x4949, 0x4D4D)]
    [InlineData(FileType.PDF, 19, "PaperSizeID", 9, 4)]
    public void SettingsListReadAndChangeTheirKeys(FileType type, int count, string key, int defaultValue, int newValue)
    {
        IFileEncoderSettings settings = factory.CreateEncoderUI(type).Settings;
        Assert.Equal(count, settings.Count);
        for (int i = 0; i < settings.Count; i++)
        {
            Assert.NotNull(settings.GetValue(settings.GetKey(i)));
        }
        // Keys run from 0 to Count - 1, and the index Count already gives null, e.g. GetKey(3) for
        // JPEG's three options.
        Assert.Null(settings.GetKey(count));
        Assert.Equal(defaultValue, settings.GetValue(key));

        settings.SetValue(key, newValue);
        Assert.Equal(newValue, settings.GetValue(key));

        // Writing an unknown key is ignored rather than throwing, and reading that key back gives
        // null.
        settings.SetValue("Unknown", 1);
        Assert.Null(settings.GetValue("Unknown"));
    }

    [Fact]
    public void UITakesOnlyItsOwnSettingsType()
    {
        IFileEncoderUI multiTiff = factory.CreateEncoderUI(FileType.MTIFF);
        IFileEncoderSettings own = multiTiff.Settings;

        // The multi-page TIFF UI keeps its own settings when it is given JPEG settings or null,
        // but it adopts TIFF settings as given.
        multiTiff.Settings = factory.CreateEncoderUI(FileType.JPEG).Settings;
        multiTiff.Settings = null;
        Assert.Same(own, multiTiff.Settings);

        IFileEncoderSettings tiff = factory.CreateEncoderUI(FileType.TIFF).Settings;
        multiTiff.Settings = tiff;
        Assert.Same(tiff, multiTiff.Settings);
    }

    [Theory]
    [InlineData(FileType.JPEG, FileType.PDF)]
    [InlineData(FileType.MTIFF, FileType.JPEG)]
    [InlineData(FileType.TIFF, FileType.PDF)]
    [InlineData(FileType.PDF, FileType.TIFF)]
    public void EncoderTakesItsUISettingsAndImagesButNoOtherSettings(FileType type, FileType other)
    {
        IFileEncoder2 encoder = factory.CreateEncoder(type);
        encoder.SetEncoderProperty("RegistryBase", "Software\\Example");
        encoder.SetEncoderProperty("FormatSettings", factory.CreateEncoderUI(type).Settings);
        encoder.AddImage(new ImageReader());

        // After accepting its own type's settings, the encoder throws InvalidCastException for
        // another type's settings passed as FormatSettings.
        Assert.Throws<InvalidCastException>(
            () => encoder.SetEncoderProperty("FormatSettings", factory.CreateEncoderUI(other).Settings));
    }
}
