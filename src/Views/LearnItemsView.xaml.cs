/*
 * Shows the letters as a swipeable pivot, gives each newly selected letter a fresh background and
 * text colour, and plays the recording for a letter when it is tapped. On arrival the page marks
 * the shared LearnItemsViewModel active, reloads recordings from storage and rebuilds the items
 * before binding to them. Leaving the page clears the active flag. The colour pairs are built once
 * per page, and a random pair is chosen on every selection change, never the same one twice in a
 * row.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using WindowsPhone.Foundation.DataTypes;

namespace MyFirstLetters.Views
{
    public partial class LearnItemsView : PhoneApplicationPage
    {
        /// <summary>
        /// Each pair holds two brushes: Item1 paints the page background and Item2 paints the
        /// selected letter's text.
        /// </summary>
        private readonly IEnumerable<Tuple<SolidColorBrush, SolidColorBrush>> _matchingColors;
        /// <summary>
        /// Index of the pair used last; it starts at 0.
        /// </summary>
        private int _currentColorIndex;

        public LearnItemsView()
        {
            InitializeComponent();

            _matchingColors = CreateMatchingColors();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            App.LearnItemsViewModel.IsActive = true;
            // Recordings are reloaded and the items rebuilt before DataContext is set, so the
            // bindings see current data.
            App.LoadRecordings();
            App.LearnItemsViewModel.CreateLearnItems();

            DataContext = App.LearnItemsViewModel;

            base.OnNavigatedTo(e);
        }

        private void piLearningItem_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            // Taps during a recording are ignored, so playback cannot start while the microphone
            // is running.
            if (App.LearnItemsViewModel.IsRecording == false)
                App.LearnItemsViewModel.PlayRecordingCommand.Execute(null);
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            App.LearnItemsViewModel.IsActive = false;

            base.OnNavigatedFrom(e);
        }

        private void pvLearningItems_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            var pv = sender as Pivot;
            Debug.Assert(pv != null, "pv != null");

            // Each selection change draws a pair that differs from the previous one.
            var matchingColor = _matchingColors.ElementAt(GetRandomIndexForMatchingColors());

            LayoutRoot.Background = matchingColor.Item1;

            var learnItem = pv.SelectedItem as MyFirstLetters.Model.LearnItem;
            Debug.Assert(learnItem != null, "learnItem != null");
            // TextColor is bound to the letter's TextBlock, so setting it recolours the text.
            learnItem.TextColor = matchingColor.Item2;
        }

        /// <summary>
        /// Seven opaque pairs (alpha 255).
        /// </summary>
        private static IEnumerable<Tuple<SolidColorBrush, SolidColorBrush>> CreateMatchingColors()
        {
            return new List<Tuple<SolidColorBrush, SolidColorBrush>>
            {
                new Tuple<SolidColorBrush, SolidColorBrush>(
                    new SolidColorBrush(Color.FromArgb(255, 245, 214, 152)),
                    new SolidColorBrush(Color.FromArgb(255, 113, 197, 239))),

                new Tuple<SolidColorBrush, SolidColorBrush>(
                    new SolidColorBrush(Color.FromArgb(255, 255, 176, 176)),
                    new SolidColorBrush(Color.FromArgb(255, 255, 49, 49))),

                new Tuple<SolidColorBrush, SolidColorBrush>(
                    new SolidColorBrush(Color.FromArgb(255, 233, 181, 255)),
                    new SolidColorBrush(Color.FromArgb(255, 136, 255, 134))),

                new Tuple<SolidColorBrush, SolidColorBrush>(
                    new SolidColorBrush(Color.FromArgb(255, 255, 252, 181)),
                    new SolidColorBrush(Color.FromArgb(255, 255, 134, 82))),

                new Tuple<SolidColorBrush, SolidColorBrush>(
                    new SolidColorBrush(Color.FromArgb(255, 187, 219, 255)),
                    new SolidColorBrush(Color.FromArgb(255, 255, 193, 61))),

                new Tuple<SolidColorBrush, SolidColorBrush>(
                    new SolidColorBrush(Color.FromArgb(255, 217, 217, 217)),
                    new SolidColorBrush(Color.FromArgb(255, 146, 39, 143))),

                new Tuple<SolidColorBrush, SolidColorBrush>(
                    new SolidColorBrush(Color.FromArgb(255, 166, 255, 243)),
                    new SolidColorBrush(Color.FromArgb(255, 222, 255, 3)))
            };
        }

        /// <summary>
        /// Draws indices until one differs from the last pair used, then stores and returns it.
        /// With seven pairs and a last index of 3, a draw of 3 is thrown away and drawn again.
        /// Because the field starts at 0, the first pick is always 1 to 6. The list must hold at
        /// least two pairs for the loop to finish.
        /// </summary>
        private int GetRandomIndexForMatchingColors()
        {
            var rand = new Random();

            var index = -1;
            // The value -1 marks that nothing has been drawn yet.
            while (_currentColorIndex == index || index == -1)
                index = rand.Next(0, _matchingColors.Count());

            return _currentColorIndex = index;
        }
    }
}
