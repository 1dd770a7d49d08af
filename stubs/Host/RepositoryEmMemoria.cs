// Stand-in for the host program's storage: keeps copies of the entities in memory, as a database
// keeps rows, so a change to an entity lasts only through UpdateAsync.
using System.Text.Json;

namespace Solribex.Cursos.Host;

public abstract class RepositoryEmMemoria<T>(Func<T, int> getId, Action<T, int> setId) where T : class
{
    private readonly SortedDictionary<int, T> itens = new();
    private int ultimoId;

    /// <summary>
    /// Gives the entity the next id and keeps a copy of it.
    /// </summary>
    public Task AddAsync(T entity)
    {
        setId(entity, ++ultimoId);
        itens.Add(ultimoId, Copia(entity));
        return Task.CompletedTask;
    }

    public Task<bool> UpdateAsync(T entity)
    {
        var existe = itens.ContainsKey(getId(entity));
        if (existe)
            itens[getId(entity)] = Copia(entity);
        return Task.FromResult(existe);
    }

    public Task<bool> DeleteAsync(int id) => Task.FromResult(itens.Remove(id));

    public Task<T?> GetByIDAsync(int id) =>
        Task.FromResult(itens.TryGetValue(id, out var entity) ? Copia(entity) : null);

    /// <summary>
    /// Skips <paramref name="skip"/> entities in id order and reads <paramref name="top"/>; a top
    /// of 0 reads all the rest.
    /// </summary>
    public Task<IEnumerable<T>> GetManyAsync(int top, int skip)
    {
        var pagina = itens.Values.Skip(skip);
        return Task.FromResult(Copias(top > 0 ? pagina.Take(top) : pagina));
    }

    protected Task<IEnumerable<T>> GetWhereAsync(Func<T, bool> filtro) =>
        Task.FromResult(Copias(itens.Values.Where(filtro)));

    private static IEnumerable<T> Copias(IEnumerable<T> entities) => entities.Select(Copia).ToList();

    private static T Copia(T entity) => JsonSerializer.Deserialize<T>(JsonSerializer.Serialize(entity))!;
}
