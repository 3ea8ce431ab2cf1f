using System.Globalization;
using System.IO;
using System.Linq;
using MyFirstLetters.Converters;
using MyFirstLetters.Model;
using Xunit;

namespace MyFirstLetters.Tests
{
    public class JobTests : PhoneAppTest
    {
        [Fact]
        public void LaunchGivesTheFirstStartDefaultsAndBringsBackSavedSettings()
        {
            Assert.Contains("Navigated to /Views/MainView.xaml", Output.ToString());
            Assert.Same(RunningApp.RootFrame, RunningApp.RootVisual);
            Assert.True(App.MainViewModel.IsTrial);
            Assert.Equal("English", App.Settings.Language.Name);
            Assert.Equal(5, App.Settings.NumberOfLettersToDisplay);
            Assert.Equal(2, App.Settings.SlideDelay);

            App.DataHandler.SaveSettings(new Settings { SlideDelay = 4, NumberOfLettersToDisplay = 7, AutoSlide = true, Language = new Language("German") });
            Restart();

            Assert.Equal("German", App.Settings.Language.Name);
            Assert.Equal(7, App.Settings.NumberOfLettersToDisplay);
            Assert.Equal(4, App.Settings.SlideDelay);
            Assert.True(App.Settings.AutoSlide);
        }
    }
}
