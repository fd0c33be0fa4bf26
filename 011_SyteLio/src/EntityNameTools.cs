namespace SyteLio {
  using System;

  public class EntityNameTools {
    /// <summary>The name of a person.</summary>
    public static EntityName construct(string given, string middle, string family, string title) {
      EntityName name = new EntityName();
      name.given = given;
      name.middle = middle;
      name.family = family;
      name.title = title;
      return name;
    }

    /// <summary>The name of a customer, facility or department.</summary>
    public static EntityName constructOrganizationName(string organization) {
      EntityName name = new EntityName();
      name.organization = organization;
      return name;
    }
  }
}
