/*
 * Gives every test one shared app, started once on a fresh temporary data folder, plus the actions
 * a user takes on the page being shown. Screen's constructor resets that app before each test: it
 * clears modal pages and pushed pages, selects the first flyout item, deletes every stored row,
 * and empties the Shown list. Elements are found by walking the logical tree from Phone.ShownPage.
 * Fill, Click and Tap therefore act on whatever page is current, so they must be called after the
 * navigation that brings up that page.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StandIn;
using WiFiToQR.Standard.Models;
using WiFiToQR.Standard.Services;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;

namespace WiFiToQR.Tests
{
    /// <summary>
    /// One app for all tests, started by the stand-in phone on a temporary data folder.
    /// </summary>
    public class StartedApp
    {
        public StartedApp()
        {
            // LocalApplicationData follows XDG_DATA_HOME on Unix-like systems, so
            // WifiDetailService's database file lands in a new temporary folder. This has to be
            // set before any service opens the file.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory("wifitoqr").FullName);
            Phone.Start();
        }
    }

    /// <summary>
    /// The test classes share one StartedApp through this collection, and xUnit runs the tests of
    /// one collection one at a time. This matters because the app and its store are shared.
    /// </summary>
    [CollectionDefinition("App")]
    public class AppCollection : ICollectionFixture<StartedApp>
    {
    }

    /// <summary>
    /// What a user does on the shown page: type, check, click and tap.
    /// </summary>
    [Collection("App")]
    public abstract class Screen
    {
        protected static Shell Shell => (Shell)Application.Current.MainPage;

        protected Screen()
        {
            // Each test begins on the Create page with nothing saved and nothing shown.
            while (Shell.Navigation.ModalStack.Count > 0)
            {
                Shell.Navigation.PopModalAsync().Wait();
            }
            // Returns the current section to its root page before the Create item is selected.
            Shell.CurrentItem.CurrentItem.Navigation.PopToRootAsync().Wait();
            Shell.CurrentItem = Shell.Items[0];
            // Rows are deleted one by one through the service, so later tests see an empty store.
            var store = new WifiDetailService();
            foreach (var detail in store.GetWifiDetails())
            {
                store.RemoveWifiDetailAsync(detail).Wait();
            }
            Phone.Shown.Clear();
        }

        /// <summary>
        /// Each read opens a new service, so the result reflects what the app itself has written.
        /// </summary>
        protected static List<WifiDetail> Stored => new WifiDetailService().GetWifiDetails().ToList();

        /// <summary>
        /// The names in the shown page's list.
        /// </summary>
        protected static string[] Listed => Descendants(Phone.ShownPage).OfType<CollectionView>().Single().ItemsSource.Cast<WifiDetail>().Select(d => d.WiFiName).ToArray();

        /// <summary>
        /// Walks the tree depth first, parent before children. Fill and the tests rely on this
        /// order, for example that the name Entry comes before the password Entry.
        /// </summary>
        protected static IEnumerable<Element> Descendants(Element element)
        {
            foreach (var child in ((IElementController)element).LogicalChildren)
            {
                yield return child;
                foreach (var descendant in Descendants(child))
                {
                    yield return descendant;
                }
            }
        }

        protected static void Fill(string name, string password, string security, string hidden)
        {
            // The first two Entry elements on the page are taken as the name and the password.
            var entries = Descendants(Phone.ShownPage).OfType<Entry>().ToList();
            entries[0].Text = name;
            entries[1].Text = password;
            Check(security);
            Check(hidden);
        }

        protected static void Check(string content)
        {
            // Single fails unless exactly one radio on the page has this text, so the security and
            // hidden labels must not repeat.
            Descendants(Phone.ShownPage).OfType<RadioButton>().Single(r => (string)r.Content == content).IsChecked = true;
        }

        protected static void Click(string text)
        {
            // Raises the button's click without a renderer; it fails if no button, or more than
            // one, has this text.
            Descendants(Phone.ShownPage).OfType<Button>().Single(b => b.Text == text).SendClicked();
        }

        protected static void SelectFlyoutItem(string title)
        {
            // The grouping holds shell items and menu items alike, so a title is matched against a
            // shell item's Title or a menu item's Text.
            var shown = ((IShellController)Shell).GenerateFlyoutGrouping().SelectMany(group => group);
            ((IShellController)Shell).OnFlyoutItemSelected(shown.Single(e => (e as BaseShellItem)?.Title == title || (e as MenuItem)?.Text == title));
            // Reading ShownPage creates the newly selected page's content.
            _ = Phone.ShownPage;
        }

        /// <summary>
        /// Taps a button of a listed entry, its view made from the list's template as a renderer
        /// would.
        /// </summary>
        protected static void Tap(string name, string button)
        {
            var list = Descendants(Phone.ShownPage).OfType<CollectionView>().Single();
            var detail = list.ItemsSource.Cast<WifiDetail>().Single(d => d.WiFiName == name);
            // The list's items are never rendered, so a fresh row view is built from the template
            // for the chosen entry.
            var view = (View)list.ItemTemplate.CreateContent();
            view.BindingContext = detail;
            // The view is parented to the list so that it sits in the page's element tree, as a
            // rendered row would.
            view.Parent = list;
            // The button is the StackLayout that holds a Label with the given text.
            var layout = Descendants(view).OfType<StackLayout>().Single(s => s.Children.OfType<Label>().Any(l => l.Text == button));
            var tap = layout.GestureRecognizers.OfType<TapGestureRecognizer>().Single();
            // The command is run with its own CommandParameter, as a tap would run it.
            tap.Command.Execute(tap.CommandParameter);
        }

        protected static void Add(string name, string password, string security, bool hidden)
        {
            // Writes straight to the store, bypassing the Create page.
            new WifiDetailService().AddWifiDetailAsync(new WifiDetail { WiFiName = name, WiFiPassword = password, WiFiSecurity = security, IsHidden = hidden }).Wait();
        }
    }
}
