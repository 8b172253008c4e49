/*
 * Saves, loads and resets data of type T on a Revit element. T must be a class with a
 * parameterless constructor.
 */
using Autodesk.Revit.DB;

namespace FennoLio.Abstractions;

public interface IRevitJsonStorage<T> where T : class, new()
{
    void Save(Element element, T data);

    T Load(Element element);

    void Reset(Element element);
}
