using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using Operation;


namespace CymeTor
{
    class SubDeviceRun
    {
        #region 插件模式，具体名称视需求自己修改
        CompositionContainer _container;
        [Import(typeof(Operation.IController))]
        public IController calculator;
        #endregion


        /// <summary>
        /// 构造函数
        /// </summary>
        public SubDeviceRun()
        {    
            #region 插件功能，具体名称视需求自己修改
                //插件
            try
            {
                var catalog = new AggregateCatalog();

                // Parts come from this assembly and from every assembly in the Device folder
                // beside the program. This assembly is the WPF program, so its parts are named
                // (scanning all its types fails where WPF is absent).
                catalog.Catalogs.Add(new TypeCatalog(typeof(SubDevice), typeof(VanFxView.OperationFx3uPlugin)));
                catalog.Catalogs.Add(new DirectoryCatalog(AppDomain.CurrentDomain.BaseDirectory + "\\Device"));//扩展类型库

                this._container = new CompositionContainer(catalog);
                try
                {
                    // Fills the calculator import; it needs exactly one IController export, so
                    // none or several throw a CompositionException here.
                    this._container.ComposeParts(this); 
                }
                catch (CompositionException ex)
                {
                    // A failed composition is only logged, so calculator stays null and callers
                    // must check it.
                    Log.GetIns().WriteErrorLog(ex, Log.LogType.Info);
                }
            }
            catch (Exception ex)
            {
                // Catches other failures, such as the Device folder not existing when the
                // directory catalog is built.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Info);
            }
            #endregion
        }
    }
}
