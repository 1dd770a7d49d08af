/*
 * Holds an account's id, status character, credentials and Perfil. The required members must be
 * set in an object initializer.
 */
namespace Solribex.Cursos.CasosDeUso.Authentication;

public class User
{
    public User()
    {
    }

    public int Id { get; set; }
    public char Status { get; set; }
    public required string Username { get; set; }
    public required string Password { get; set; }
    public required string Perfil { get; set; }
}
