/*
 * Keeps the workshop's property service in two-way sync with the active draw tool and the current
 * shape selection. OnInitialize subscribes to draw-tool, document, selection and property events,
 * then pushes the tool's state once. Tool and selection changes push shape elements into the
 * property service under the "DrawTool" or "Selection" source key. When the property service
 * reports an update, the matching branch either applies a copy of the properties back to the draw
 * tool or refreshes the selected shapes and their designers. Dispose detaches every handler it
 * attached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using BelraRio.Framework;
using BelraRio.Documents;
using BelraRio;

namespace BelraRio.Properties
{
    //Workshop component插件：属性监视
    //每个Workshop均存在一个该属性实例该属性用于监视当前工作室下关于浮动工具属性窗
    //时的信息变更
    [AddIn("WorkshopComponent.WorkshopPropertyMonitor", "1.0.0.0")]
    class WorkshopPropertyMonitor : WorkshopComponent
    {
        //属性来源描述：浮动工具
        private const string PropertiesSource_DrawTool = "DrawTool";
        /// <summary>
        /// Both keys are passed to propService.Change and compared against
        /// propService.PropertiesSource in PropService_Updated, so a key must be identical in both
        /// places or updates for it are ignored.
        /// </summary>
        private const string PropertiesSource_Selection = "Selection";
        private IDrawToolService drawToolService;
        private IDocumentManager docManager;
        private ISelectionService selService;
        private IPropertyService propService;
        /// <summary>
        /// Guards Dispose so that handlers are detached and base.Dispose runs only once.
        /// </summary>
        private bool disposed;

        protected override void OnInitialize()
        {
            // The draw tool service is fetched from the application-level container, while the
            // other three services come from the workshop itself.
            drawToolService = Workshop.Service.AppService.GetService<IDrawToolService>();
            //监视绘画工具发生改变
            drawToolService.ToolChanged += DrawToolService_ToolChanged;
            //监视绘画工具被更新
            drawToolService.ToolUpdated += DrawToolService_ToolUpdated;

            docManager = Workshop.GetService<IDocumentManager>();
            //监视正在改变活动幻灯片
            docManager.ActiveChanging += DocManager_ActiveChanging;
            //监视活动幻灯片已改变
            docManager.ActiveChanged += DocManager_ActiveChanged;

            selService = Workshop.GetService<ISelectionService>();
            //监视选集
            selService.Changed += SelectionService_SelectionChanged;

            propService = Workshop.GetService<IPropertyService>();
            //监视属性值更新
            propService.Updated += PropService_Updated;

            // Pushes the current tool to the property service so it holds a value before any tool
            // event fires.
            SynchronizeDrawTool();
        }

        protected override void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    drawToolService.ToolChanged -= DrawToolService_ToolChanged;
                    drawToolService.ToolUpdated -= DrawToolService_ToolUpdated;
                    drawToolService = null;

                    // ActiveChanged attaches the Ended handler only to the active slide's context,
                    // so that is the only one to detach here.
                    if (docManager.ActiveSlide != null)
                    {
                        docManager.ActiveSlide.Context.Ended -= DocManager_ActiveSlide_Context_Ended;
                    }

                    docManager.ActiveChanging -= DocManager_ActiveChanging;
                    docManager.ActiveChanged -= DocManager_ActiveChanged;
                    docManager = null;

                    selService.Changed -= SelectionService_SelectionChanged;
                    selService = null;

                    propService.Updated -= PropService_Updated;
                    propService = null;
                }

                disposed = true;
                base.Dispose(disposing);
            }
        }

        private void SynchronizeDrawTool()
        {
            var drawTool = drawToolService.ActiveTool;
            if (drawTool != null)
            {
                // The tool's element is cloned, so the property service gets a separate object
                // rather than the tool's own element.
                propService.Change(PropertiesSource_DrawTool, new ShapeElement[] { (ShapeElement)drawTool.Element.Clone() });
            }
            else
            {
                // With no active tool, an empty array is sent instead of null.
                propService.Change(PropertiesSource_DrawTool, new ShapeElement[] {});
            }
        }

        private void SynchronizeSelection()
        {
            // Elements keep the order of selService.Selections, and an empty selection yields an
            // empty array. GetShape is called on ActiveSlide, so any selected id needs an active
            // slide.
            var list = new List<ShapeElement>();
            foreach (var exId in selService.Selections)
            {
                IShape shape = docManager.ActiveSlide.GetShape(exId, false);
                list.Add(shape.Element);
            }
            propService.Change(PropertiesSource_Selection, list.ToArray());
        }

        private void DocManager_ActiveChanging(object sender, EventArgs e)
        {
            // This runs before the switch and pairs with ActiveChanged, so the Ended handler stays
            // attached to the current slide's context only.
            if (docManager.ActiveSlide != null)
            {
                docManager.ActiveSlide.Context.Ended -= DocManager_ActiveSlide_Context_Ended;
            }
        }

        private void DocManager_ActiveChanged(object sender, EventArgs e)
        {
            if (docManager.ActiveSlide != null)
            {
                docManager.ActiveSlide.Context.Ended += DocManager_ActiveSlide_Context_Ended;
            }
        }

        private void DocManager_ActiveSlide_Context_Ended(object sender, EventArgs e)
        {
            //每次上下文提交后都需要刷新浮动工具
            SynchronizeDrawTool();
        }

        private void DrawToolService_ToolChanged(object sender, EventArgs e)
        {
            SynchronizeDrawTool();
        }

        private void DrawToolService_ToolUpdated(object sender, EventArgs e)
        {
            SynchronizeDrawTool();
        }

        private void SelectionService_SelectionChanged(object sender, EventArgs e)
        {
            SynchronizeSelection();
        }

        private void PropService_Updated(object sender, EventArgs e)
        {
            // The branch follows whichever source was last passed to Change. Any other source
            // falls to default and does nothing.
            switch (propService.PropertiesSource)
            {
                case PropertiesSource_DrawTool:
                    //drawToolService刷新工具
                    var prop = (ShapeProperties)propService.Properties.Clone();
                    ProcessMedia(prop);
                    drawToolService.Update(prop);

                    break;
                case PropertiesSource_Selection:
                    //刷新选中图形的设计器
                    foreach (var exId in selService.Selections)
                    {
                        IShape shape = docManager.ActiveSlide.GetShape(exId, false);
                        // Only designers that report IsInitialized are updated. The shape and its
                        // fill are refreshed afterwards either way.
                        foreach (var designer in shape.Site.Designers)
                        {
                            if (designer.IsInitialized)
                            {
                                designer.Update();
                            }
                        }
                        shape.Update(true);
                        shape.UpdateFillProperty();
                    }
               
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Only an ExImageBrush fill is handled. The workshop media found by the brush's Link is
        /// cloned and added to the global media service. Null properties, a null fill or any other
        /// fill type do nothing.
        /// </summary>
        void ProcessMedia(ShapeProperties prop) {
            if (prop != null && prop.Fill != null && prop.Fill is ExImageBrush ) {
                var img = prop.Fill as ExImageBrush;
                var media = Helper.Clone<Media>(Workshop.GetMedia(img.Link));
                GlobalMediaService mediaService = BelraRio.Env.GetService<GlobalMediaService>();
                mediaService.Add(media);
            }
        }

    }
}
