/*
 * Builds typed objects from a DataTable by reflection. For each row it creates a new T, then gives
 * each public property that has a setter and matches a column name that row's cell value.
 * ConvertToList and ConvertToBindingList run the same mapping and differ only in the collection
 * they return. Properties without a matching column, and cells holding DBNull, keep whatever value
 * the new T starts with.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace AutoScale.Business.PropertyUI
{
    /// <summary>
    /// DataTable转换实体T
    /// </summary>
    public class ConvertHelper<T> where T : new()
    {
        /// <summary>
        /// DataTable，匹配属性赋值，转换实体泛型T
        /// </summary>
        /// <param name="dt">DataTable实体</param>
        public System.Collections.Generic.List<T> ConvertToList(DataTable dt)
        {
            // Any exception ends the whole call, for example a cell whose type the property can't
            // take, and no partly filled list comes back.
            try
            {
                System.Collections.Generic.List<T> list = new System.Collections.Generic.List<T>();
                //获取T类型
                Type t = typeof(T);
                // Reused for each property of each row; it only holds the name currently being
                // matched.
                string ColumnsName = string.Empty;
                //遍历DataTable中所有的数据行
                foreach (DataRow dr in dt.Rows)
                {
                    //创建泛型对象
                    T entity = new T();
                    //获取对象所有属性
                    System.Reflection.PropertyInfo[] propertys = entity.GetType().GetProperties();
                    //遍历对象属性名
                    foreach (System.Reflection.PropertyInfo propertyInfo in propertys)
                    {
                        try
                        {
                            ColumnsName = propertyInfo.Name;
                            //判断泛型属性（列）在datatable中是否存在
                            if (dt.Columns.Contains(ColumnsName))
                            {
                                //检查DataTable的数据是否能绑定到对象属性，如果不能则不赋值，复杂类型的时候会报错
                                if (!propertyInfo.CanWrite) { continue; }
                                // The cell goes to SetValue as it is, with no conversion. An int
                                // column fits an int property such as MSWorkOrderNotify.Batch, but
                                // the same column on a string property makes SetValue throw.
                                object value = dr[ColumnsName];
                                //如果值不等于系统数据库为空的值System.DBNull.Value，把Object类型的obj赋值到PropertyInfo对应属性中
                                if (value != System.DBNull.Value)
                                    propertyInfo.SetValue(entity, value, null);
                            }
                        }
                        catch (Exception eee) { throw eee; }
                    }
                    // Each row yields one entity, so the list count equals dt.Rows.Count, and an
                    // empty table gives an empty list.
                    list.Add(entity);
                }
                return list;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Same mapping as ConvertToList, but the result is a BindingList, so a bound grid sees
        /// later Add and Remove calls.
        /// </summary>
        public System.ComponentModel.BindingList<T> ConvertToBindingList(DataTable dt)
        {
            System.ComponentModel.BindingList<T> list = new System.ComponentModel.BindingList<T>();

            try
            {
                //获取T类型
                Type t = typeof(T);
                string ColumnsName = string.Empty;
                //遍历DataTable中所有的数据行
                foreach (DataRow dr in dt.Rows)
                {
                    //创建泛型对象
                    T entity = new T();
                    //获取对象所有属性
                    System.Reflection.PropertyInfo[] propertys = entity.GetType().GetProperties();
                    //遍历对象属性名
                    foreach (System.Reflection.PropertyInfo propertyInfo in propertys)
                    {
                        ColumnsName = propertyInfo.Name;
                        //判断泛型属性（列）在datatable中是否存在
                        if (dt.Columns.Contains(ColumnsName))
                        {
                            // Here the try sits inside the column check, so only matched
                            // properties are inside it; a failure ends the call just as in
                            // ConvertToList.
                            try
                            {
                                //检查DataTable的数据是否能绑定到对象属性，如果不能则不赋值，复杂类型的时候会报错
                                if (!propertyInfo.CanWrite) { continue; }
                                object value = dr[ColumnsName];
                                //如果值不等于系统数据库为空的值System.DBNull.Value，把Object类型的obj赋值到PropertyInfo对应属性中
                                if (value != System.DBNull.Value)
                                    propertyInfo.SetValue(entity, value, null);
                            }
                            catch (Exception eee)
                            {
                                throw eee;
                            }
                        }
                    }
                    //对象添加到泛型集合中
                    list.Add(entity);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            // Reached only if every row mapped without error, since the catch above rethrows.
            return list;
        }
    }
}
