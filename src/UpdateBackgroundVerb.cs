/*
 * Undoable verb that replaces the active slide's background and, when the new background needs
 * extending and is larger, enlarges the slide to fit. ExecuteCore clones the old and new
 * backgrounds, computes the target size and returns an UpdateBackgroundAction. That action records
 * both states by group and slide index. Redo and Undo apply one state or the other through a
 * shared Update method.
 */
using BelraRio.Framework;
using BelraRio.Documents;
using System.Windows;

namespace BelraRio.Properties {

    [AddIn("Verbs.Slide.UpdateBackground")]
    [Verb("Slide", "UpdateBackground")]
    class UpdateBackgroundVerb : WorkshopVerb {

        public UpdateBackgroundVerb(VerbID id)
            : base(id) {

        }

        protected override IAction ExecuteCore(object arg) {

            var docManager = GetSpareService<IDocumentManager>();
            var workspace = GetSpareService<IWorkspace>();

            var shapeSlide = docManager.ActiveSlide;

            // Size is a struct, so newSize is a separate copy; growing it below leaves oldSize as
            // it was.
            var oldSize = shapeSlide.SlideSize;
            var newSize = shapeSlide.SlideSize;

            var ob = shapeSlide.Slide.Background;

            // A slide without a background is kept as null, so Undo restores the empty state.
            var oldBackground = ob == null ? null : Helper.Clone<Background>(ob);
            // arg must be a Background, and the action works on a clone, not on the caller's
            // object.
            var newBackground = (Background)((Background)arg).Clone();

            var isExtend = false;

            // Each dimension only grows and is checked separately. For example, a 960x540 slide
            // with a 1200x500 background becomes 1200x540 and isExtend turns true. A background
            // that fits inside the slide leaves both unchanged.
            if (newBackground.NeedExtend) {
                //根据背景区域大小调整幻灯片大小
                if (newSize.Width < newBackground.Width) {

                    newSize.Width = newBackground.Width;

                    isExtend = true;
                }

                if (newSize.Height < newBackground.Height) {

                    newSize.Height = newBackground.Height;

                    isExtend = true;
                }
            }

            // Group and slide indexes are stored rather than the slide, so Undo and Redo reach the
            // same position even if the active slide changes.
            return new UpdateBackgroundAction(docManager, workspace, docManager.ActiveGroupIndex, docManager.ActiveSlideIndex,
                oldSize, newSize, oldBackground, newBackground, isExtend);
        }

        class UpdateBackgroundAction : Framework.Action {

            public UpdateBackgroundAction(IDocumentManager docManager, IWorkspace workspace, int groupIndex, int slideIndex,
                Size oldSize, Size newSize, Background oldBackground, Background newBackground, bool isExtend) {

                DocManager = docManager;
                Workspace = workspace;
                GroupIndex = groupIndex;
                SlideIndex = slideIndex;
                OldSize = oldSize;
                NewSize = newSize;
                OldBackground = oldBackground;
                NewBackground = newBackground;
                IsExtend = isExtend;
            }

            public IDocumentManager DocManager { get; private set; }

            public IWorkspace Workspace { get; private set; }

            public int GroupIndex { get; private set; }

            public int SlideIndex { get; private set; }

            public Size OldSize { get; private set; }

            public Size NewSize { get; private set; }

            public Background OldBackground { get; private set; }

            public Background NewBackground { get; private set; }

            public bool IsExtend { get; private set; }

            public override void Redo() {

                Update(NewBackground, NewSize);

            }

            public override void Undo() {

                Update(OldBackground, OldSize);
            }

            private void Update(Background b, Size s) {

                var slide = DocManager.Groups[GroupIndex].Slides[SlideIndex];

                // The stored background is cloned again, so the instance held by the action never
                // becomes the slide's own and can be reapplied on every Undo or Redo.
                slide.Slide.Background = b == null ? null : Helper.Clone<Background>(b);

                // Only an extended change writes the size and refreshes the whole workspace; Undo
                // then writes OldSize back. Otherwise only this slide is refreshed.
                if (IsExtend) {

                    slide.Slide.Size = s;

                    Workspace.Update();

                }
                else {
                    slide.Update();
                }

                slide.UpdateBackground();
            }
        }
    }
}
