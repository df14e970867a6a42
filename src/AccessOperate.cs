using System;
using System.Reflection;

namespace MileBex
{
    /// <summary>
    /// Late-bound wrapper over an Access.Application COM instance; every member is reached by name
    /// through InvokeMember, so wrong names or arguments surface only at run time.
    /// </summary>
    class AccessOperate
    {
        /// <summary>
        /// 数据库是否已打开
        /// </summary>
        private Boolean blnOpened;
        public Object AccApp;
        public object AccDBs;
        public Object AccOjbect;

        public AccessOperate()
        {
            //access程序
            Type objAccType = Type.GetTypeFromProgID("Access.Application") ?? Type.GetType("Access.Application, Access");
            if (objAccType == null)
            {
                throw new NotSupportedException("Access程序没有安装。");
            }
               
            // AccOjbect is the default target of the overloads without an object argument and
            // starts as the application itself.
            AccApp = Activator.CreateInstance(objAccType);
            AccOjbect = AccApp;
            // AutomationSecurity exists from version 11 onward; setting it to 1 lets the opened
            // file run without the macro security prompt blocking automation.
            if (this.AccVersion >= 11F)
            {
                SetPorperty("AutomationSecurity", 1);
            }
        }

        /// <summary>
        /// Same setup as the parameterless constructor, then opens the given file as the current
        /// database; any failure throws from the constructor.
        /// </summary>
        public AccessOperate(string AccFilePath)
        {
            //access程序
            Type objAccType = Type.GetTypeFromProgID("Access.Application") ?? Type.GetType("Access.Application, Access");
            if (objAccType == null)
            {
                throw new NotSupportedException("Access程序没有安装。");
            }
            AccApp = Activator.CreateInstance(objAccType);
            AccOjbect = AccApp;
            if (this.AccVersion >= 11F)
            {
                SetPorperty("AutomationSecurity", 1);
            }
            // Access is already running here, so a file that cannot be opened quits it before the
            // error reaches the caller.
            try
            {
                AccDBs = OpenCurrentDatabase(AccFilePath);
            }
            catch
            {
                Quit();
                throw;
            }

        }

        /// <summary>
        /// Closes the database if open, then quits Access; the argument 2 asks Quit to exit without
        /// saving changes.
        /// </summary>
        public void Quit()
        {
            CloseCurrentDatabase();
            AccDBs = null;
            CallMethod(AccApp, "Quit", 2);              
            AccOjbect = null;
            AccApp = null;
        }
        #region 公共属性
        /// <summary>
        /// 获取Access的版本
        /// </summary>
        /// <returns>返回Access的版本</returns>
        public float AccVersion
        {
            get
            {
                // Access writes its version with a point ("14.0") whatever the culture.
                return float.Parse(GetPorperty(AccApp, "Version").ToString(), System.Globalization.CultureInfo.InvariantCulture);
            }
        }
        #endregion
        #region 公共方法

        /// <summary>
        /// 打开当前访问的数据库
        /// </summary>
        /// <param name="AccFilePath">文件路径</param>
        public object OpenCurrentDatabase(string AccFilePath)
        {
            // Resets the default target to the application before calling OpenCurrentDatabase
            // through it.
            AccOjbect = AccApp;
            CallMethod("OpenCurrentDatabase", new object[] { AccFilePath });
            blnOpened = true;
             AccDBs = GetPorperty("CurrentProject");
            return AccDBs;
        }
        /// <summary>
        /// 关闭当前打开的文件
        /// </summary>
        public void CloseCurrentDatabase()
        {
            // Only calls CloseCurrentDatabase after a successful open, so Quit works even when the
            // open failed.
            if (blnOpened)
            {
                CallMethod(AccApp, "CloseCurrentDatabase");
                blnOpened = false;
            }
        }
        /// <summary>
        /// 获取属性
        /// </summary>
        /// <param name="PorpName">属性名称</param>
        /// <returns>返回属性</returns>
        public Object GetPorperty(string PorpName)
        {
            return GetPorperty(PorpName, null);
        }
        /// <summary>
        /// 获取属性
        /// </summary>
        /// <param name="PorpName">属性名称</param>
        /// <param name="aArgs">参数</param>
        /// <returns>返回属性</returns>
        public Object GetPorperty(string PorpName, params object[] aArgs)
        {
            return GetPorperty(AccOjbect, PorpName, aArgs);
        }
        /// <summary>
        /// 获取属性
        /// </summary>
        /// <param name="Obj">要获取属性的对象</param>
        /// <param name="PorpName">属性名称</param>
        /// <returns>返回获取的属性</returns>
        public Object GetPorperty(Object Obj, string PorpName)
        {
            return GetPorperty(Obj, PorpName, null);
        }
        /// <summary>
        /// 获取属性
        /// </summary>
        /// <param name="Obj">要获取属性的对象</param>
        /// <param name="PorpName">属性名称</param>
        /// <param name="aArgs">参数</param>
        /// <returns>返回获取属性</returns>
        public Object GetPorperty(Object Obj, string PorpName, params object[] aArgs)
        {
            return Obj.GetType().InvokeMember(
                    PorpName, BindingFlags.GetProperty, null, Obj, aArgs);
        }
        /// <summary>
        /// 设置属性值
        /// </summary>
        /// <param name="PorpName">属性名称</param>
        /// <param name="aValue">属性值</param>
        /// <returns>设置是否成功</returns>
        public Object SetPorperty(string PorpName, object aValue)
        {
            return SetPorperty(AccOjbect, PorpName, aValue);
        }
        /// <summary>
        /// 设置属性值
        /// </summary>
        /// <param name="Obj">要设置属性值的对象</param>
        /// <param name="PorpName">属性名称</param>
        /// <param name="aValue">属性值</param>
        /// <returns>设置是否成功</returns>
        public Object SetPorperty(Object Obj, string PorpName, object aValue)
        {
            return Obj.GetType().InvokeMember(
                    PorpName, BindingFlags.SetProperty, null, Obj, new object[] { aValue });
        }
        /// <summary>
        /// 调用方法
        /// </summary>
        /// <param name="MedthodName">方法名</param>
        /// <returns>方法调用的返回值</returns>
        public Object CallMethod(string MedthodName)
        {
            return CallMethod(MedthodName, null);
        }
        /// <summary>
        /// 调用方法
        /// </summary>
        /// <param name="MedthodName">方法名</param>
        /// <param name="aArgs">参数</param>
        /// <returns>方法调用的返回值</returns>
        public Object CallMethod(string MedthodName, params object[] aArgs)
        {
            return CallMethod(AccOjbect, MedthodName, aArgs);
        }
        /// <summary>
        /// 调用方法
        /// </summary>
        /// <param name="Obj">被调用方法对象</param>
        /// <param name="MedthodName">方法名</param>
        /// <returns>方法调用的返回值</returns>
        public Object CallMethod(Object Obj, string MedthodName)
        {
            return CallMethod(Obj, MedthodName, null);
        }
        /// <summary>
        /// 调用方法
        /// </summary>
        /// <param name="Obj">被调用方法对象</param>
        /// <param name="MedthodName">方法名</param>
        /// <param name="aArgs">参数</param>
        /// <returns>方法调用的返回值</returns>
        public Object CallMethod(Object Obj, string MedthodName, params object[] aArgs)
        {
            return Obj.GetType().InvokeMember(
                    MedthodName, BindingFlags.InvokeMethod, null, Obj, aArgs);
        }
        #endregion
    }

}
