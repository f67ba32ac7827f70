/*
 * Reflection helpers that decide which public instance properties of a type get published.
 * GetProperties merges same-named properties into the one declared on the most derived type. It
 * then drops each property that IsIgnoredProperty rejects: names also found on EntityBase, and
 * properties whose type is an entity, an entity reference or a collection of either. Time-series
 * properties are tested first and are always kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using FendaVia.Em2s.TimeSeries;

namespace FendaVia.Em2s.ServiceModel.Publication
{
    internal static class PublicationServiceHelper
    {

        /// <summary>
        /// This is an unmaterialized iterator, so every Contains call in IsInheritedFromEntityBase
        /// reflects over EntityBase again.
        /// </summary>
        internal static readonly IEnumerable<string> propertiesInheritedFromEntityBase = GetPublicPropertiesOfEntityBase();
        private static readonly Type ICollectionType = typeof(ICollection<>);

        /// <summary>
        /// Yields nothing for null or for object itself; otherwise it runs lazily, so reflection
        /// happens only when the caller enumerates.
        /// </summary>
        internal static IEnumerable<PropertyInfo> GetProperties(Type objectType)
        {
            if (objectType == null)
            {
                yield break;
            }

            if (objectType == typeof(object))
            {
                yield break;
            }

            // Reflection returns a property hidden with 'new' once per declaring type; grouping by
            // Name keeps one entry per name.
            var filteredPropertiesOfObjectType = objectType
                .GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .GroupBy(p => p.Name)
                .Select(GetMostDerivedDeclaredProperty);

            foreach (var propertyInfo in filteredPropertiesOfObjectType)
            {
                if (IsIgnoredProperty(propertyInfo))
                {
                    continue;
                }

                yield return propertyInfo;
            }
        }


        internal static IEnumerable<string> GetPublicPropertiesOfEntityBase()
        {
            foreach (var propertyInfo in typeof(EntityBase).GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                yield return propertyInfo.Name;
            }
        }

        internal static bool IsIgnoredProperty(PropertyInfo propertyInfo)
        {
            // Time-series types are kept before any other test runs, so they are not dropped even
            // if a later test would match.
            if ((IsTimeSeries(propertyInfo.PropertyType))) return false;
            return IsInheritedFromEntityBase(propertyInfo)
                   || IsEntity(propertyInfo.PropertyType)
                   || IsEntityCollection(propertyInfo.PropertyType)
                   || IsReference(propertyInfo.PropertyType)
                   || IsEntityReferenceCollection(propertyInfo.PropertyType);
        }

        internal static bool IsInheritedFromEntityBase(PropertyInfo propertyInfo)
        {
            // Matching is by name only, so a subclass property that reuses an EntityBase property
            // name is ignored as well.
            return propertiesInheritedFromEntityBase.Contains(propertyInfo.Name);
        }

        internal static bool IsEntityCollection(Type type)
        {
            return (IsCollection(type) && IsEntity(GetElementCollectionType(type)));
        }
        internal static bool IsEntity(Type type)
        {
            return typeof(IEntityBase).IsAssignableFrom(type);
        }

        internal static bool IsEntityReferenceCollection(Type type)
        {
            return (IsCollection(type) && IsReference(GetElementCollectionType(type)));
        }

        internal static Type GetElementCollectionType(Type collectionType)
        {
            // Arrays give their element type directly, e.g. int[] gives int; other types use the
            // first generic argument that ReflectionHelper reports for ICollection<>.
            if (collectionType.IsArray) return collectionType.GetElementType();
            return ReflectionHelper.GetGenericArgumentsOfType(collectionType, ICollectionType)[0];
        }

        internal static bool IsReference(Type type)
        {
            return typeof(IEntityReference).IsAssignableFrom(type);
        }

        internal static bool IsCollection(Type type)
        {
            //Arrays of bytes are excluded because is a special case of collection due to the amount of memory consumed.
            if (type == typeof(byte[]))
            {
                return false;
            }

            //If the type implements ICollection<> directly it will be a collection immediately.
            if (type.GetGenericArguments().Length == 1 && ICollectionType == type.GetGenericTypeDefinition())
            {
                return true;
            }

            // A type that is not ICollection<> itself counts as a collection when any interface it
            // implements does, checked recursively; the argument-count test above short-circuits,
            // so non-generic types never reach GetGenericTypeDefinition.
            foreach (var itf in type.GetInterfaces())
            {
                //Check if the interfaces implemented by the type are a collection.
                if(IsCollection(itf)) return true;
            }
            return false;
        }

        internal static bool IsTimeSeries(Type propertyType)
        {
            return typeof(TimeSeriesBase).IsAssignableFrom(propertyType);
        }

        /// <summary>
        /// Lowercases only the first character, using the current culture: "Value" becomes "value"
        /// and "ID" becomes "iD"; null, empty and whitespace strings come back unchanged.
        /// </summary>
        internal static string ToCamelCase(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return value;
            }

            return value.Substring(0, 1).ToLower() + value.Substring(1);
        }

        private static PropertyInfo GetMostDerivedDeclaredProperty(IGrouping<string, PropertyInfo> propertiesByName)
        {
            // A single declaration needs no depth comparison.
            if (propertiesByName.Count() == 1)
            {
                return propertiesByName.First();
            }

            // Picks the declaration whose type has the most base classes. For B : A : object, B
            // has depth 2 and A has 1, so B's declaration wins. OrderByDescending is stable, so
            // ties keep the first in reflection order.
            var mostDerivedPropertyInfo = propertiesByName
                .Select(p => (GetAncestorsTypesCount(p.DeclaringType), p))
                .OrderByDescending(p => p.Item1)
                .First();

            return mostDerivedPropertyInfo.p;
        }

        /// <summary>
        /// Counts the steps up to a type with no base type: object gives 0, and a class deriving
        /// straight from object gives 1.
        /// </summary>
        private static int GetAncestorsTypesCount(Type ancestorType)
        {
            if (ancestorType.BaseType == null)
            {
                return 0;
            }

            return GetAncestorsTypesCount(ancestorType.BaseType) + 1;
        }
    }
}
