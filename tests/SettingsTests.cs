using System;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Both programs save their fields when the window closes and restore them when it loads,
    /// through IniFileController and the stand-in for the Windows INI functions.
    /// </summary>
    public class SettingsTests
    {
        private static void AssertRestored(Func<Form> create)
        {
            string sub = new Random().Next(0x1000, 0xFFFF).ToString("X4");
            Form form = create();
            form.Show();
            form.Fill("3C", sub, "12,34", "7", word: true);
            form.Close();

            Form again = create();
            again.Show();
            Assert.Equal("3C", again.Get<TextBox>("textBoxI2CSlaveAddress").Text);
            Assert.Equal(sub, again.Get<TextBox>("textBoxSubAddress").Text);
            Assert.Equal("12,34", again.Get<TextBox>("textBoxWriteValue").Text);
            Assert.Equal("7", again.Get<TextBox>("textBoxReadCounts").Text);
            Assert.True(again.Get<CheckBox>("checkBoxWordAddressMode").Checked);
            again.Close();
        }

        [Fact]
        public void SVIctlRestoresTheFieldsOfItsLastWindow()
        {
            AssertRestored(() => new SVIctl_CSharp.FormSVMCtl());
        }

        [Fact]
        public void SVMctlRestoresTheFieldsOfItsLastWindow()
        {
            AssertRestored(() => new SVMctl_I2C_CSharp.FormSVMCtl(null));
        }
    }
}
