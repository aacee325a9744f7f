// Stands in for Farseer Physics 3.x; this is not the real library. It gives the game a small
// world of bodies, each with one axis-aligned rectangle fixture. World.Step moves the bodies by
// their velocity and raises collision and separation callbacks for overlapping pairs. There is
// no collision response: bodies never push each other.
using System;
using System.Collections.Generic;
using FarseerPhysics.Common;
using FarseerPhysics.Dynamics.Contacts;
using Microsoft.Xna.Framework;

namespace FarseerPhysics
{
    public static class Settings
    {
        /// <summary>Stored only; the stand-in keeps no diagnostics.</summary>
        public static bool EnableDiagnostics;
    }
}

namespace FarseerPhysics.Dynamics
{
    [Flags]
    public enum Category
    {
        None = 0,
        Cat1 = 1 << 0, Cat2 = 1 << 1, Cat3 = 1 << 2, Cat4 = 1 << 3, Cat5 = 1 << 4,
        Cat6 = 1 << 5, Cat7 = 1 << 6, Cat8 = 1 << 7, Cat9 = 1 << 8, Cat10 = 1 << 9,
        Cat11 = 1 << 10, Cat12 = 1 << 11, Cat13 = 1 << 12, Cat14 = 1 << 13, Cat15 = 1 << 14,
        Cat16 = 1 << 15, Cat17 = 1 << 16, Cat18 = 1 << 17, Cat19 = 1 << 18, Cat20 = 1 << 19,
        Cat21 = 1 << 20, Cat22 = 1 << 21, Cat23 = 1 << 22, Cat24 = 1 << 23, Cat25 = 1 << 24,
        Cat26 = 1 << 25, Cat27 = 1 << 26, Cat28 = 1 << 27, Cat29 = 1 << 28, Cat30 = 1 << 29,
        Cat31 = 1 << 30,
        All = int.MaxValue
    }

    public enum BodyType
    {
        Static,
        Kinematic,
        Dynamic
    }

    /// <summary>Raised on a body when its fixture starts touching another; own fixture first.</summary>
    public delegate bool OnCollisionEventHandler(Fixture fixtureA, Fixture fixtureB, Contact contact);

    /// <summary>Raised on a body when its fixture stops touching another; own fixture first.</summary>
    public delegate void OnSeparationEventHandler(Fixture fixtureA, Fixture fixtureB);

    /// <summary>Raised once per pair that starts touching, after both OnCollision handlers.</summary>
    public delegate bool BeginContactDelegate(Contact contact);

    public class ContactManager
    {
        public event BeginContactDelegate BeginContact;

        internal void RaiseBeginContact(Contact contact)
        {
            BeginContact?.Invoke(contact);
        }
    }

    public class World
    {
        // Rectangles must overlap by more than this (in sim units) to touch, so cells laid side
        // by side do not touch through float rounding of their shared edge.
        private const float EdgeSlop = 0.0001f;

        private readonly List<Body> bodies = new List<Body>();

        public World(Vector2 gravity)
        {
            Gravity = gravity;
            ContactManager = new ContactManager();
            ContactList = new List<Contact>();
        }

        /// <summary>Stored only; bodies are moved by their velocity alone.</summary>
        public Vector2 Gravity { get; set; }

        public ContactManager ContactManager { get; private set; }

        /// <summary>The contacts whose fixtures are touching now.</summary>
        public List<Contact> ContactList { get; private set; }

        internal void AddBody(Body body)
        {
            bodies.Add(body);
        }

        /// <summary>Removes every body and contact without callbacks; BeginContact handlers stay.</summary>
        public void Clear()
        {
            bodies.Clear();
            ContactList.Clear();
        }

        public void Step(float dt)
        {
            foreach (Body body in bodies)
            {
                if (body.BodyType != BodyType.Static && !body.IsDisposed)
                    body.Position += body.LinearVelocity * dt;
            }

            bodies.RemoveAll(body => body.IsDisposed);

            // Callbacks may create or dispose bodies, so the loops below walk over copies.
            foreach (Contact contact in ContactList.ToArray())
            {
                Fixture a = contact.FixtureA;
                Fixture b = contact.FixtureB;
                if (a.Body.IsDisposed || b.Body.IsDisposed || !Overlap(a, b))
                {
                    ContactList.Remove(contact);
                    contact.Touching = false;
                    a.Body.RaiseSeparation(a, b);
                    b.Body.RaiseSeparation(b, a);
                }
            }

            List<Body> candidates = bodies.FindAll(body => body.CollidesWith != Category.None);
            for (int i = 0; i < candidates.Count; i++)
            {
                for (int j = i + 1; j < candidates.Count; j++)
                {
                    Body bodyA = candidates[i];
                    Body bodyB = candidates[j];
                    if (bodyA.IsDisposed || bodyB.IsDisposed || !ShouldCollide(bodyA, bodyB))
                        continue;

                    Fixture a = bodyA.Fixture;
                    Fixture b = bodyB.Fixture;
                    if (!Overlap(a, b) || FindContact(a, b) != null)
                        continue;

                    Contact contact = new Contact(a, b);
                    ContactList.Add(contact);
                    bodyA.RaiseCollision(a, b, contact);
                    bodyB.RaiseCollision(b, a, contact);
                    ContactManager.RaiseBeginContact(contact);
                }
            }
        }

        private static bool ShouldCollide(Body a, Body b)
        {
            if (a.BodyType == BodyType.Static && b.BodyType == BodyType.Static)
                return false;
            return (a.CollidesWith & b.CollisionCategories) != 0
                && (b.CollidesWith & a.CollisionCategories) != 0;
        }

        private static bool Overlap(Fixture a, Fixture b)
        {
            Vector2 minA = a.Body.Position + a.Min;
            Vector2 maxA = a.Body.Position + a.Max;
            Vector2 minB = b.Body.Position + b.Min;
            Vector2 maxB = b.Body.Position + b.Max;
            return minA.X + EdgeSlop < maxB.X && minB.X + EdgeSlop < maxA.X
                && minA.Y + EdgeSlop < maxB.Y && minB.Y + EdgeSlop < maxA.Y;
        }

        private Contact FindContact(Fixture a, Fixture b)
        {
            foreach (Contact contact in ContactList)
            {
                if ((contact.FixtureA == a && contact.FixtureB == b) || (contact.FixtureA == b && contact.FixtureB == a))
                    return contact;
            }
            return null;
        }
    }

    public class Body : IDisposable
    {
        private static int lastBodyId;

        internal Body(World world)
        {
            BodyId = ++lastBodyId;
            Awake = true;
            SleepingAllowed = true;
            CollisionCategories = Category.Cat1;
            CollidesWith = Category.All;
            world.AddBody(this);
        }

        /// <summary>Unique for the whole run; never reused.</summary>
        public int BodyId { get; private set; }

        /// <summary>Body origin in sim units; the fixture rectangle is offset from it.</summary>
        public Vector2 Position { get; set; }

        /// <summary>Always 0: bodies do not rotate.</summary>
        public float Rotation
        {
            get { return 0f; }
        }

        public Vector2 LinearVelocity { get; set; }
        public BodyType BodyType { get; set; }
        public bool IsSensor { get; set; }
        public float Restitution { get; set; }
        public Category CollisionCategories { get; set; }
        public Category CollidesWith { get; set; }
        public bool SleepingAllowed { get; set; }
        public bool IsBullet { get; set; }
        public bool Awake { get; set; }
        public object UserData { get; set; }

        public event OnCollisionEventHandler OnCollision;
        public event OnSeparationEventHandler OnSeparation;

        internal Fixture Fixture { get; set; }
        internal bool IsDisposed { get; private set; }

        /// <summary>The world drops the body at its next step; the object stays readable.</summary>
        public void Dispose()
        {
            IsDisposed = true;
        }

        // The world ignores what the handlers return.
        internal void RaiseCollision(Fixture own, Fixture other, Contact contact)
        {
            OnCollision?.Invoke(own, other, contact);
        }

        internal void RaiseSeparation(Fixture own, Fixture other)
        {
            OnSeparation?.Invoke(own, other);
        }
    }

    public class Fixture
    {
        internal Fixture(Body body, Vector2 min, Vector2 max)
        {
            Body = body;
            Min = min;
            Max = max;
        }

        public Body Body { get; private set; }

        // Corners of the rectangle relative to the body position, in sim units.
        internal Vector2 Min { get; private set; }
        internal Vector2 Max { get; private set; }
    }
}

namespace FarseerPhysics.Dynamics.Contacts
{
    public class Contact
    {
        internal Contact(Fixture fixtureA, Fixture fixtureB)
        {
            FixtureA = fixtureA;
            FixtureB = fixtureB;
            Touching = true;
        }

        public Fixture FixtureA { get; private set; }
        public Fixture FixtureB { get; private set; }

        internal bool Touching { get; set; }

        public bool IsTouching()
        {
            return Touching;
        }

        /// <summary>Does nothing: the stand-in checks the category filter on every step.</summary>
        public void FlagForFiltering()
        {
        }
    }
}

namespace FarseerPhysics.Factories
{
    using FarseerPhysics.Dynamics;

    public static class BodyFactory
    {
        /// <summary>
        /// Makes a body at the origin with one fixture: the bounding rectangle of all the given
        /// vertices. Density is ignored.
        /// </summary>
        public static Body CreateCompoundPolygon(World world, List<Vertices> list, float density, object userData)
        {
            Vector2 min = new Vector2(float.MaxValue);
            Vector2 max = new Vector2(float.MinValue);
            foreach (Vertices vertices in list)
            {
                foreach (Vector2 v in vertices)
                {
                    min = Vector2.Min(min, v);
                    max = Vector2.Max(max, v);
                }
            }

            Body body = new Body(world);
            body.Fixture = new Fixture(body, min, max);
            body.UserData = userData;
            return body;
        }
    }
}
