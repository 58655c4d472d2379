/*
 * Builds a window with a toolbar (undo, redo, a text-edit toggle, a tool combo box and a draw
 * button), a list of the active slide's shapes, a status line and the content of the workshop's
 * first Pad. Selecting items in the list passes their element IDs to workshop.Selection. Each
 * Selection.Changed event is copied back into the list by ShowSelection, and the isSelfSet flag
 * keeps that copy from being passed on again. Slide.Updated refreshes the list text and the status
 * line through ShowShapes, and every action that selects shapes first sets the combo box back to
 * "No tool".
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using BelraRio.Documents;
using BelraRio.Framework;

namespace BelraRio.Example
{
    /// <summary>
    /// The slide's shapes (their selection drives the selection service) beside the property pad, with
    /// undo and redo, editing of the text box, the draw tools and drawing with the active tool.
    /// </summary>
    class MainWindow : Window
    {
        readonly Workshop workshop;
        readonly ShapeSlide slide;
        readonly ListBox shapes = new ListBox { SelectionMode = SelectionMode.Extended };
        readonly ComboBox tools = new ComboBox();
        readonly TextBlock status = new TextBlock();
        /// <summary>
        /// True only while ShowSelection sets IsSelected on the items. During that time
        /// Shapes_SelectionChanged ignores the events, so a change that came from the selection
        /// service is not sent back to it.
        /// </summary>
        bool isSelfSet;

        public MainWindow(Workshop workshop)
        {
            this.workshop = workshop;
            // The cast requires the active slide to be a ShapeSlide; any other IShapeSlide throws
            // InvalidCastException.
            slide = (ShapeSlide)workshop.Documents.ActiveSlide;
            Title = "Property pad";
            Width = 960;
            Height = 640;

            var edit = new ToggleButton { Content = "Edit text", Margin = new Thickness(2) };
            // First throws InvalidOperationException when the slide has no ITextShape.
            edit.Checked += (s, e) => Edit(slide.Shapes.OfType<ITextShape>().First());
            edit.Unchecked += (s, e) => { tools.SelectedIndex = 0; workshop.Text.EndEdit(); };
            // Index 0 has no Tag, so choosing it reads a null tool in Tools_SelectionChanged.
            tools.Items.Add(new ComboBoxItem { Content = "No tool" });
            // Tools from all groups are flattened in group order, so tool n of the flattened list
            // sits at combo index n + 1.
            foreach (DrawTool tool in workshop.Tools.Groups.SelectMany(g => g.Tools))
            {
                tools.Items.Add(new ComboBoxItem { Content = tool.Name, Tag = tool });
            }
            // The index is set before the handler is attached, so the initial choice does not call
            // Tools.Select.
            tools.SelectedIndex = 0;
            tools.SelectionChanged += Tools_SelectionChanged;

            var bar = new StackPanel { Orientation = Orientation.Horizontal };
            bar.Children.Add(Button("Undo", (s, e) => { tools.SelectedIndex = 0; workshop.Verbs.Undo(); }));
            bar.Children.Add(Button("Redo", (s, e) => { tools.SelectedIndex = 0; workshop.Verbs.Redo(); }));
            bar.Children.Add(edit);
            bar.Children.Add(tools);
            bar.Children.Add(Button("Draw", Draw_Click));

            // Only the first Pad is hosted, at a fixed width of 320; First throws when there is
            // none.
            var pad = new ContentControl { Width = 320, Content = workshop.Pads.Pads.OfType<Pad>().First().Content };
            var panel = new DockPanel();
            // With the DockPanel's default LastChildFill, adding order decides the layout. The bar
            // and the status line span the full width, the pad takes the right side between them,
            // and the shape list, added last, fills the rest.
            DockPanel.SetDock(bar, Dock.Top);
            DockPanel.SetDock(status, Dock.Bottom);
            DockPanel.SetDock(pad, Dock.Right);
            panel.Children.Add(bar);
            panel.Children.Add(status);
            panel.Children.Add(pad);
            panel.Children.Add(shapes);
            Content = panel;

            shapes.SelectionChanged += Shapes_SelectionChanged;
            workshop.Selection.Changed += (s, e) => ShowSelection();
            slide.Updated += (s, e) => ShowShapes();
            // Fills the list once; after that only Slide.Updated refreshes it.
            ShowShapes();
        }

        static Button Button(string text, RoutedEventHandler click)
        {
            var button = new Button { Content = text, Margin = new Thickness(2) };
            button.Click += click;
            return button;
        }

        /// <summary>
        /// Choosing a tool leaves the selection, and selecting shapes leaves the tool, as in the editor;
        /// undo, redo and ending a text edit select shapes, so they leave the tool first.
        /// </summary>
        void Tools_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var tool = (DrawTool)((ComboBoxItem)tools.SelectedItem).Tag;
            // Clearing happens only for a real tool and a non-empty selection; choosing "No tool"
            // keeps the selection.
            if (tool != null && workshop.Selection.SelectionCount > 0)
            {
                workshop.Selection.Change(new string[0]);
            }
            workshop.Tools.Select(tool);
        }

        void Shapes_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isSelfSet)
            {
                // Each item's Tag holds its element ID, so the list selection maps directly to
                // IDs.
                Select(shapes.SelectedItems.Cast<ListBoxItem>().Select(i => (string)i.Tag).ToArray());
            }
        }

        void Select(string[] ids)
        {
            // WPF raises SelectionChanged only when the index actually changes. When a tool was
            // active, this reset passes null to Tools.Select before the selection changes.
            tools.SelectedIndex = 0;
            workshop.Selection.Change(ids);
        }

        /// <summary>
        /// The text box is selected, as a click on it in the list does, before its text is edited.
        /// </summary>
        void Edit(ITextShape text)
        {
            Select(new[] { text.Element.ID });
            workshop.Text.BeginEdit(text);
        }

        void Draw_Click(object sender, RoutedEventArgs e)
        {
            // Does nothing while no tool is active.
            DrawTool tool = workshop.Tools.ActiveTool;
            if (tool != null)
            {
                // The tool's template element is cloned, so each drawn shape gets its own
                // properties. The template stays unchanged for the next draw.
                var element = (ShapeElement)tool.Element.Clone();
                // The ID is the tool name plus the shape count plus one; for example, a slide with
                // 6 shapes gets "Pen 7".
                element.ID = tool.Name + " " + (slide.Shapes.Count + 1);
                slide.Add(element);
            }
        }

        void ShowSelection()
        {
            // The service's selection is copied into an array first so the list can check it
            // repeatedly.
            string[] ids = workshop.Selection.Selections.ToArray();
            isSelfSet = true;
            foreach (ListBoxItem item in shapes.Items)
            {
                // Items whose ID is not in the selection are deselected, so the list ends up
                // matching the service exactly.
                item.IsSelected = ids.Contains((string)item.Tag);
            }
            isSelfSet = false;
        }

        void ShowShapes()
        {
            foreach (IShape shape in slide.Shapes)
            {
                // Existing items are found by element ID and only their text is replaced, so their
                // selection state survives a refresh; unknown IDs get new items appended.
                ListBoxItem item = shapes.Items.Cast<ListBoxItem>().FirstOrDefault(i => (string)i.Tag == shape.Element.ID);
                if (item == null)
                {
                    item = new ListBoxItem { Tag = shape.Element.ID };
                    shapes.Items.Add(item);
                }
                item.Content = Describe(shape.Element);
            }

            Background background = slide.Slide.Background;
            // For example, a white solid fill with tile mode None and no extension gives "Slide
            // 1024 x 768, background #FFFFFFFF, None; active area: …".
            status.Text = string.Format("Slide {0} x {1}, background {2}, {3}{4}; active area: {5}", slide.SlideSize.Width, slide.SlideSize.Height,
                Describe(background.Fill), background.Mode, background.NeedExtend ? ", extends the slide" : string.Empty, workshop.ActiveArea);
        }

        static string Describe(ShapeElement element)
        {
            ShapeProperties properties = element.Properties;
            var text = properties as TextProperties;
            var group = element as GroupShapeElement;
            // Opacity uses "0.##", so 1.0 prints "1" and 0.456 prints "0.46". LineProperties must
            // not be null. Group members are described recursively, joined by "; " inside
            // brackets.
            return string.Format("{0}{1}: fill {2}, opacity {3:0.##}, line {4} {5}{6}{7}", element.ID, element.IsLocked() ? " (locked)" : string.Empty,
                Describe(properties.Fill), properties.Opacity, Describe(properties.LineProperties.Fill), properties.LineProperties.Width,
                text == null ? string.Empty : string.Format(", text {0} {1} {2} {3}", text.FontName, text.FontSize, text.GetFontWeight(), text.GetFontStyle()),
                group == null ? string.Empty : " [" + string.Join("; ", group.Shapes.Select(Describe)) + "]");
        }

        static string Describe(ExBrush brush)
        {
            // Both casts use as, so a null brush falls through every check and prints "none".
            var solid = brush as ExSolidColorBrush;
            var pattern = brush as ExPatternBrush;
            if (solid != null)
            {
                // Prints alpha, red, green and blue as two hex digits each; opaque black gives
                // "#FF000000".
                return string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", solid.Color.A, solid.Color.R, solid.Color.G, solid.Color.B);
            }
            if (pattern != null)
            {
                return "pattern " + pattern.PresetClass;
            }
            // Gradients and pictures print only their kind.
            return brush is ExLinearGradientBrush ? "linear" : brush is ExImageBrush ? "picture" : "none";
        }
    }
}
