/*
 * Describes one property in an optimistic-concurrency conflict by pairing the value the user tried
 * to save with the value now in the database. It also holds the readable display form of each
 * value and, when the values are byte arrays, the file extension of each. The static helpers read
 * attributes through TypeDescriptor. GetDisplayName takes the DisplayAttribute label,
 * GetDisplayValue follows a DisplayRelationAttribute to a related entity's readable value, and
 * GetExtension resolves a ConcurrencyFileAttribute into a file extension. ViewFile writes either
 * side's bytes to a temporary file and opens it.
 */
using Sarir.Database.Annonations;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Salary.Classes.Database
{
	public class ConcurrencyField
	{
		public string PropertyName { get; set; }
		public string DisplayName { get; set; }
		public object UserValue { get; set; }
		public object UserDisplayValue { get; set; }
		public string UserFileExtension { get; set; }
		public object DatabaseValue { get; set; }
		public object DatabaseDisplayValue { get; set; }
		public string DatabaseFileExtension { get; set; }
		public object ResultValue { get; set; }
		/// <summary>
		/// True when either side holds a byte array, even if the other side is null or of another
		/// type.
		/// </summary>
		public bool IsFile => UserValue is byte[] || DatabaseValue is byte[];
		public List<ConcurrencyChoice> Choices { get; set; }
		/// <summary>
		/// Compared with object.Equals, so two nulls count as equal and produce no conflict.
		/// </summary>
		public bool IsConflict => !object.Equals(UserValue, DatabaseValue);

		public void ViewFile(bool isUserFile)
		{
			var file = isUserFile ? UserValue : DatabaseValue;
			var extension = isUserFile ? UserFileExtension : DatabaseFileExtension;

			// A value that is not a byte array makes this method do nothing.
			if (file is byte[] bytes)
			{
				// The new GUID keeps repeated views from sharing a file name, and a null extension
				// falls back to ".bin".
				var tempPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + (extension ?? ".bin"));
				File.WriteAllBytes(tempPath, bytes);

				// UseShellExecute lets the shell open the file with the program tied to its
				// extension.
				Process.Start(new ProcessStartInfo(tempPath) { UseShellExecute = true });
			}
		}

		/// <summary>
		/// Each missing link in the chain returns rawValue unchanged: no entity, no property, no
		/// attribute, no navigation property, no related entity, no display property or a null
		/// display value.
		/// </summary>
		public static object GetDisplayValue(DbContext context, object entity, Type entityType, string propertyName, object rawValue)
		{
			if (entity == null)
				return rawValue;

			var property = TypeDescriptor.GetProperties(entityType)[propertyName];
			if (property == null)
				return rawValue;

			var displayRelation = property.Attributes
				.OfType<DisplayRelationAttribute>()
				.FirstOrDefault();

			if (displayRelation == null)
				return rawValue;

			// Reflect the navigation property from the current entity
			var navProp = entityType.GetProperty(displayRelation.NavigationProperty);
			if (navProp == null)
				return rawValue;

			var relatedEntity = navProp.GetValue(entity);
			// The navigation is queried only when it isn't loaded, and rawValue is used as the
			// related entity's key. For example, a key of 5 becomes Find(5) on the set of the
			// navigation property's type, while a null rawValue skips the lookup.
			if (relatedEntity == null && rawValue != null)
			{
				var relatedType = navProp.PropertyType;
				// Load the related entity manually from the database
				relatedEntity = context.Set(relatedType).Find(rawValue);
			}

			if (relatedEntity == null)
				return rawValue;

			// Get the display property from the related entity
			var displayProp = relatedEntity.GetType().GetProperty(displayRelation.DisplayProperty);
			if (displayProp == null)
				return rawValue;

			var displayValue = displayProp.GetValue(relatedEntity);
			return displayValue ?? rawValue;
		}

		public static string GetDisplayName(Type type, string propertyName)
		{
			// propertyName must exist on type, since the descriptor is used without a null check.
			var propDescriptor = TypeDescriptor.GetProperties(type)[propertyName];
			var displayAttr = propDescriptor.Attributes.OfType<DisplayAttribute>().FirstOrDefault();
			return displayAttr?.Name ?? propertyName;
		}

		public static string GetExtension(Type entityType, string propertyName, DbPropertyValues values)
		{
			// A static extension takes precedence over ExtensionProperty, and the result always
			// starts with a dot or is null.
			var property = TypeDescriptor.GetProperties(entityType)[propertyName];
			if (property == null) return null;

			var concurrencyAttr = property.Attributes
				.OfType<ConcurrencyFileAttribute>()
				.FirstOrDefault();
			if (concurrencyAttr == null) return null;

			if (!string.IsNullOrWhiteSpace(concurrencyAttr.StaticExtension))
			{
				var ext = concurrencyAttr.StaticExtension;
				// Normalizes the extension, so "pdf" becomes ".pdf" and ".pdf" stays as it is.
				return ext.StartsWith(".") ? ext : "." + ext;
			}

			if (!string.IsNullOrWhiteSpace(concurrencyAttr.ExtensionProperty))
			{
				var extensionPropName = concurrencyAttr.ExtensionProperty;
				var extensionProp = entityType.GetProperty(extensionPropName);
				if (extensionProp == null) return null;

				// The name is read from the supplied values rather than from the entity, so
				// passing the user's or the database's values gives the extension for that side.
				var extensionFullName = values[extensionProp.Name]?.ToString(); // e.g., "photo.jpg"
				if (string.IsNullOrWhiteSpace(extensionFullName)) return null;

				return Path.GetExtension(extensionFullName); // gets ".jpg"
			}

			return null;
		}
	}
}
