/*
 * Merges the properties of a set of shapes into one editable ShapeProperties and writes edits
 * back. Change flattens groups into a list of leaf shapes, works out the property names shared by
 * all of them, seeds the merged value from the first shape and merges in the rest, then raises
 * Changed. Update copies the chosen property types from an edited value into the merged value and
 * into each leaf shape, then raises Updated. The descriptors and handlers are loaded in
 * OnInitialize, which has to run before Change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BelraRio.Framework;
using BelraRio.Documents;

namespace BelraRio.Properties {
    [AddIn("Workshop.Service.PropertyService")]
    class PropertyService : SpareService, IPropertyService {

        IShapeDescriptor[] descriptors;
        IPropertyHandler[] handlers;

        /// <summary>
        /// This list holds leaf shapes only, because groups are expanded by AddShape.
        /// </summary>
        List<ShapeElement> shapes;

        bool disposed;

        public PropertyService() {
            shapes = new List<ShapeElement>();
            PropertiesTypes = new string[0];
            Properties = null;
        }

        public override string ID {
            get {
                return "PropertyService";
            }
        }

        public string PropertiesSource { get; private set; }

        public IEnumerable<string> PropertiesTypes { get; private set; }

        public ShapeProperties Properties { get; private set; }

        public event EventHandler Changed;

        public event EventHandler Updated;

        public void Change(string src, ShapeElement[] sps) {

            PropertiesSource = src;

            shapes.Clear();

            for (int i = 0; i < sps.Length; i++) {

                AddShape(sps[i]);
            }

            // The types are computed before the properties because the merge uses PropertiesTypes
            // to decide which handlers run.
            CalculatePropertiesType();
            CalculateProperties();

            OnChanged(this, EventArgs.Empty);
        }

        public void Update(IEnumerable<string> types, ShapeProperties prop) {

            if (prop == null) {

                throw new BelraRioException("ShapeProperties Can Not Be Null!");
            }

            // The comparison is by reference. Passing the current merged object itself copies
            // nothing and raises no Updated.
            if (prop != Properties) {

                CopyProperties(prop, Properties, types);

                foreach (var shape in shapes) {

                    CopyProperties(prop, shape.Properties, types);
                }

                OnUpdated(this, EventArgs.Empty);
            }
        }

        protected override void OnInitialize() {

            base.OnInitialize();

            descriptors = Env.GetAddIns<IShapeDescriptor>();
            handlers = Env.GetAddIns<IPropertyHandler>();
        }

        protected override void Dispose(bool disposing) {

            if (!disposed) {

                if (disposing) {

                    descriptors = null;
                    handlers = null;

                    if (shapes != null) { shapes.Clear(); }

                    shapes = null;

                    PropertiesTypes = null;
                    Properties = null;
                }

                disposed = true;

                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Groups are expanded recursively and the group element itself is never added. A group
        /// containing another group contributes only the inner group's leaves.
        /// </summary>
        private void AddShape(ShapeElement shape) {

            var group = shape as GroupShapeElement;

            if (group != null) {

                foreach (var item in group.Shapes) {

                    AddShape(item);
                }
            }
            else {

                shapes.Add(shape);
            }
        }

        private void CalculatePropertiesType() {

            var props = new List<string>();
            var dic = new Dictionary<string, int>();

            foreach (var shape in shapes) {

                var descriptor = GetDescriptor(shape);

                if (descriptor != null) {

                    foreach (var prop in descriptor.SupportProperties) {

                        // The first sighting of a name stores 0, so the stored value is the count
                        // minus one. With 3 shapes that each support "Fill", the values run 0, 1,
                        // 2 and the name is added at 2. A shape without a descriptor adds nothing,
                        // so no name reaches the count and the list is empty.
                        dic[prop] = dic.ContainsKey(prop) ? dic[prop] + 1 : 0;
                        if (dic[prop] == shapes.Count - 1) { props.Add(prop); }
                    }
                }
            }

            PropertiesTypes = props.ToArray();
        }

        /// <summary>
        /// The first descriptor that accepts the element wins, and null is returned when none does.
        /// </summary>
        private IShapeDescriptor GetDescriptor(ShapeElement element) {

            foreach (var item in descriptors) {

                if (item.IsSupport(element)) { return item; }
            }

            return null;
        }

        /// <summary>
        /// Properties stays null when there are no shapes. Otherwise the first shape's properties
        /// seed the result and each later shape is merged into it, only for the shared types.
        /// </summary>
        private void CalculateProperties() {

            ShapeProperties prop = null;

            foreach (var shape in shapes) {

                var source = shape.Properties;

                if (prop == null) {

                    prop = Helper.Clone<ShapeProperties>(source);
                }
                else {

                    MergeProperties(source, prop, PropertiesTypes);
                }
            }

            Properties = prop;
        }

        /// <summary>
        /// For each name, the first handler that accepts it does the copy. Names that no handler
        /// accepts are skipped.
        /// </summary>
        private void CopyProperties(ShapeProperties source, ShapeProperties target, IEnumerable<string> props) {

            foreach (var prop in props) {

                foreach (var handle in handlers) {

                    if (handle.IsSupport(prop)) {

                        handle.Copy(source, target);

                        break;
                    }
                }
            }
        }

        private void MergeProperties(ShapeProperties source, ShapeProperties target, IEnumerable<string> props) {

            foreach (var prop in props) {

                foreach (var handle in handlers) {

                    if (handle.IsSupport(prop)) {

                        handle.Merge(source, target);

                        break;
                    }
                }
            }
        }

        private void OnChanged(object sender, EventArgs e) {

            if (Changed != null) { Changed(sender, e); }
        }

        private void OnUpdated(object sender, EventArgs e) {

            if (Updated != null) { Updated(sender, e); }
        }
    }
}
