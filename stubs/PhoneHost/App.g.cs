/*
 * Stands in for the part of App that the Windows Phone SDK generates from App.xaml's x:Class: it
 * loads App.xaml, which this build embeds, as the phone does.
 */
using System;
using System.Windows;

namespace MyFirstLetters
{
    public partial class App
    {
        private void InitializeComponent()
        {
            Application.LoadComponent(this, new Uri("/MyFirstLetters;component/App.xaml", UriKind.Relative));
        }
    }
}
