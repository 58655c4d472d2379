/*
 * Applies a property change either to the draw tool's pending properties or to the selected
 * shapes. With the "DrawTool" source the property service is updated at once and no undo action is
 * returned. With the "Selection" source, ExecuteCore snapshots clones of the selected shapes and
 * their group members and returns an UpdateShapePropertiesAction. Redo restores the recorded
 * selection, pushes the change, reapplies text properties and refits group sizes. Undo copies the
 * snapshots back onto the live shapes and reports them to the property service. Any other source
 * returns null.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using BelraRio.Framework;
using BelraRio.Documents;

namespace BelraRio.Properties {

    [AddIn("Verbs.Workshop.UpdateShapeProperties")]
    [Verb("Workshop", "UpdateShapeProperties")]
    class UpdateShapePropertiesVerb : WorkshopVerb {

        const string PropertiesSource_DrawTool = "DrawTool";
        const string PropertiesSource_Selection = "Selection";

        public UpdateShapePropertiesVerb(VerbID id)
            : base(id) {

        }

        protected override IAction ExecuteCore(object arg) {

            var args = arg as UpdateShapePropertiesVerbArgs;

            // Arguments of any other type, or null, throw with a formatted message naming the
            // expected type.
            if (args == null) {
                throw new BelraRioException(SR.Get("Error.InvalidObjectFound", "UpdateShapePropertiesVerbArgs"));
            }

            var docService = GetSpareService<IDocumentManager>();
            var selService = GetSpareService<ISelectionService>();
            var propService = GetSpareService<IPropertyService>();


            switch (propService.PropertiesSource) {

                case PropertiesSource_DrawTool:

                    //构造工具操作仅影响下一个创建图形
                    //不撤销
                    propService.Update(new string[] { args.UpdatePropertyTypes }, args.ShapeProperties);
                    break;
                case PropertiesSource_Selection:

                    // The IDs are copied into a new list, so later selection changes do not alter
                    // the stored order.
                    List<string> oldShapeIds = new List<string>(selService.Selections);
                    Dictionary<string, ShapeElement> oldShapes = new Dictionary<string, ShapeElement>();

                    foreach (var item in oldShapeIds) {

                        var sp = docService.ActiveSlide.GetShape(item);
                        // Snapshots are taken before anything changes and are keyed by shape ID.
                        AddShape(sp.Element, oldShapes);
                    }

                    // The properties are cloned so the action keeps its own copy for every Redo.
                    return new UpdateShapePropertiesAction(Service.Workshop, oldShapeIds, oldShapes, args.UpdatePropertyTypes, (ShapeProperties)args.ShapeProperties.Clone());
            }

            return null;
        }

        /// <summary>
        /// Adds the element and, for a group, each member recursively. A selected group with two
        /// members gives three entries. A repeated ID makes Dictionary.Add throw.
        /// </summary>
        private void AddShape(ShapeElement sp, Dictionary<string, ShapeElement> sps) {

            //object.Clone是深拷贝，因此不需要CopyData
            sps.Add(sp.ID, (ShapeElement)sp.Clone());

            var group = sp as GroupShapeElement;

            if (group != null) {

                foreach (var item in group.Shapes) {

                    AddShape(item, sps);
                }
            }
        }

        class UpdateShapePropertiesAction : Framework.Action {

            IDocumentManager docManager;
            ISelectionService selService;
            IPropertyService propService;

            List<string> oldShapeIds;

            Dictionary<string, ShapeElement> oldShapes;

            string changedPropType;

            ShapeProperties changedProp;

            public UpdateShapePropertiesAction(IWorkshop ws, List<string> oldShapeIds, Dictionary<string, ShapeElement> oldShapes, string changedPropType, ShapeProperties changedProp) {

                this.docManager = ws.GetService<IDocumentManager>();
                this.propService = ws.GetService<IPropertyService>();
                this.selService = ws.GetService<ISelectionService>();

                this.oldShapeIds = oldShapeIds;
                this.oldShapes = oldShapes;
                this.changedPropType = changedPropType;
                this.changedProp = changedProp;
            }

            public override void Redo() {

                // The recorded selection is restored first; the property service call itself
                // carries no list of shapes.
                Select();

                propService.Update(new string[] { changedPropType }, changedProp);

                foreach (var item in oldShapeIds) {

                    var sp = docManager.ActiveSlide.GetShape(item);

                    // Each text shape returned by GetAllShapes reapplies its properties after the
                    // change.
                    foreach (var shape in sp.GetAllShapes()) {

                        var text = shape as ITextShape;

                        if (text != null) {
                            text.ApplyProperties();
                        }
                    }

                    if (sp is IGroupShape) {
                        UpdateGroupShapeBorder(sp as IGroupShape);
                    }
                }
            }

            /// <summary>
            /// Each member's box is its Size times ScaleX and ScaleY, mapped through its Transform
            /// matrix, and all boxes are merged. Starting from Rect.Empty, the first union yields
            /// that member's box. Members spanning 0–100 and 50–150 horizontally give a width of
            /// 150.
            /// </summary>
            private void UpdateGroupShapeBorder(IGroupShape groupShape) {
                //容器改变时，根据成员设置
                Rect rect = Rect.Empty;
                
                foreach (var shape in groupShape.Shapes) {

                    var ele = shape.Element;
                    // Matrix.Parse reads the transform string and throws FormatException on text
                    // it cannot parse.
                    var mt = System.Windows.Media.Matrix.Parse(ele.Properties.Transform);
                    var w = ele.Properties.Size.Width * ele.Properties.ScaleX;
                    var h = ele.Properties.Size.Height * ele.Properties.ScaleY;
                    var r = Rect.Transform(new Rect(new Point(0, 0), new Size(w, h)), mt);
                    rect.Union(r);
                }

                // Only the merged size is written; the merged rectangle's offset is not applied.
                groupShape.Element.Properties.Size = rect.Size;

                groupShape.Update(false);

                foreach (var designer in groupShape.Site.Designers) {

                    designer.Update();
                }
            }

            public override void Undo() {

                Select();

                List<ShapeElement> sps = new List<ShapeElement>();

                for (int i = 0; i < oldShapeIds.Count; i++) {
                    var sp = docManager.ActiveSlide.GetShape(oldShapeIds[i]);
                    // The snapshot is found by the live element's ID; a missing entry throws
                    // KeyNotFoundException.
                    var ele = oldShapes[sp.Element.ID];

                    Update(sp, ele, true);
                    sp.Update(true);
                    sp.UpdateFillProperty();
                    
                    foreach (var shape in sp.GetAllShapes()) {

                        var text = shape as ITextShape;

                        if (text != null) {
                            text.UpdateBody();
                        }
                    }

                    sps.Add(sp.Element);
                }

                // The restored elements are reported under the "Selection" source.
                propService.Change(UpdateShapePropertiesVerb.PropertiesSource_Selection, sps.ToArray());
            }

            /// <summary>
            /// The comparison is order-sensitive: a selection of [b, a] against recorded [a, b]
            /// still triggers Change.
            /// </summary>
            private void Select() {

                //用回撤前状态刷新选择源
                bool isEqual = true;
                var current = new List<string>(selService.Selections);

                // Counts are compared first, so indexing current by the recorded positions stays
                // in range.
                if (selService.SelectionCount == oldShapeIds.Count) {

                    for (int i = 0; i < oldShapeIds.Count; i++) {

                        if (current[i] != oldShapeIds[i]) {

                            isEqual = false;
                            break;
                        }
                    }
                }
                else {

                    isEqual = false;
                }

                if (!isEqual) {

                    selService.Change(oldShapeIds.ToArray());
                }
            }

            private void Update(IShape sp, ShapeElement ele, bool updateDesigner) {

                sp.CopyData(ele);

                // The properties are set to a clone, so the snapshot stays untouched for the next
                // Undo.
                sp.Element.Properties = (ShapeProperties)ele.Properties.Clone();

                var designers = sp.Site.Designers;

                // Only the top-level call refreshes designers, and only those already initialized;
                // members recurse with false.
                if (updateDesigner && designers != null && designers.Count != 0) {

                    foreach (var item in designers) {

                        if (item.IsInitialized) {

                            item.Update();
                        }
                    }
                }

                var group = sp as IGroupShape;

                if (group != null) {

                    // The snapshot must also be a group. Members are matched by position, so
                    // member count and order must match the snapshot.
                    var gele = (GroupShapeElement)ele;

                    for (int i = 0; i < group.Shapes.Count; i++) {

                        Update(group.Shapes[i], gele.Shapes[i], false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Carries the new properties and one property-type string, which ExecuteCore and Redo wrap in
    /// a one-element array.
    /// </summary>
    public class UpdateShapePropertiesVerbArgs : EventArgs {

        public UpdateShapePropertiesVerbArgs(ShapeProperties sp, string types) {

            ShapeProperties = sp;
            UpdatePropertyTypes = types;
        }

        public ShapeProperties ShapeProperties { get; private set; }

        public string UpdatePropertyTypes { get; private set; }
    }
}
